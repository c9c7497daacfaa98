/*
 * View models for editing one day's shift, in two forms: a simple shift with a fixed from/to time,
 * and a floating shift with earliest and latest times for its start and end plus a standard start
 * time. The abstract base holds the day and the hours. Which base constructor a subclass calls
 * decides whether the hours field is shown. Each subclass has its own fixed
 * minmaxvisible/simplevisible pair, so a single view can show only the controls that fit that
 * subclass. The floating form raises a change of isok whenever one of its bounds changes, so a
 * bound display refreshes its validity.
 */
using Lantavex.Base;
using JalnoTro;
using DataGridExtensions;

using System;
using System.Windows;

namespace Csbehere.Modules.WeekShedules
{
    /// <summary>
    /// Common part of both shift editors; the constructor that is called sets hoursvisible.
    /// </summary>
    abstract class ShiftEditorVMAnc : VMBase
    {
        public EnumDay day { get; set; }
        public decimal hours { get; set; }

        /// <summary>
        /// Get-only, so it is fixed at construction. With the day-only constructor, hours keeps its
        /// default of 0 and is hidden.
        /// </summary>
        public Visibility hoursvisible { get; }

        public ShiftEditorVMAnc(EnumDay day, decimal hours)
        {
            hoursvisible = Visibility.Visible;
            this.day = day;
            this.hours = hours;
        }
        public ShiftEditorVMAnc(EnumDay day)
        {
            hoursvisible = Visibility.Collapsed;
            this.day = day;
        }
    }

    class ShiftEditorVMSimple : ShiftEditorVMAnc
    {
        public TimeSpan datetimefrom { get; set; }
        public TimeSpan datetimeto { get; set; }

        public Visibility minmaxvisible => Visibility.Collapsed;
        public Visibility simplevisible => Visibility.Visible;

        /// <summary>
        /// A simple shift has no bounds to check, so it is always valid.
        /// </summary>
        public bool isok => true;

        public ShiftEditorVMSimple(EnumDay day, TimeSpan datetimefrom, TimeSpan datetimeto, decimal hours)
            : base(day, hours)
        {
            this.datetimefrom = datetimefrom;
            this.datetimeto = datetimeto;
        }

        public ShiftEditorVMSimple(EnumDay day, TimeSpan datetimefrom, TimeSpan datetimeto)
            : base(day)
        {
            this.datetimefrom = datetimefrom;
            this.datetimeto = datetimeto;
        }
    }

    class ShiftEditorVMFloating : ShiftEditorVMAnc
    {
        TimeSpan _mindatetimefrom;
        public TimeSpan mindatetimefrom
        {
            get { return _mindatetimefrom; }
            // Raises isok only when SetProperty reports a change, so setting the same value again
            // raises nothing extra.
            set { if (SetProperty(ref _mindatetimefrom, value)) RaisePropertyChanged(nameof(isok)); }
        }

        TimeSpan _maxdatetimefrom;
        public TimeSpan maxdatetimefrom
        {
            get { return _maxdatetimefrom; }
            set { if (SetProperty(ref _maxdatetimefrom, value)) RaisePropertyChanged(nameof(isok)); }
        }
        TimeSpan _mindatetimeto;
        public TimeSpan mindatetimeto
        {
            get { return _mindatetimeto; }
            set { if (SetProperty(ref _mindatetimeto, value)) RaisePropertyChanged(nameof(isok)); }
        }
        TimeSpan _maxdatetimeto;
        public TimeSpan maxdatetimeto
        {
            get { return _maxdatetimeto; }
            set { if (SetProperty(ref _maxdatetimeto, value)) RaisePropertyChanged(nameof(isok)); }
        }

        TimeSpan _standarddatetimefrom;
        public TimeSpan standarddatetimefrom
        {
            get { return _standarddatetimefrom; }
            set { if (SetProperty(ref _standarddatetimefrom, value)) RaisePropertyChanged(nameof(isok)); }
        }

        public Visibility minmaxvisible => Visibility.Visible;
        public Visibility simplevisible => Visibility.Collapsed;

        /// <summary>
        /// If max &gt;= min, the standard start must lie inside [min, max]. Otherwise the range
        /// wraps past midnight. Example: min 22:00, max 02:00 accepts 23:00 (&gt;= min) and 01:00
        /// (&lt;= max) but rejects 12:00.
        /// </summary>
        public bool isok => (maxdatetimefrom >= mindatetimefrom)  ?    (standarddatetimefrom >= mindatetimefrom && standarddatetimefrom <= maxdatetimefrom) :
                                                                        (standarddatetimefrom >= mindatetimefrom || standarddatetimefrom <= maxdatetimefrom) ;

        /// <summary>
        /// Assigns through the properties, so each value passes through SetProperty.
        /// </summary>
        public ShiftEditorVMFloating(EnumDay day, TimeSpan mindatetimefrom, TimeSpan maxdatetimefrom, TimeSpan mindatetimeto, TimeSpan maxdatetimeto, decimal hours, TimeSpan standarddatetimefrom)
            : base(day, hours)
        {
            this.mindatetimefrom = mindatetimefrom;
            this.maxdatetimefrom = maxdatetimefrom;
            this.mindatetimeto = mindatetimeto;
            this.maxdatetimeto = maxdatetimeto;
            this.standarddatetimefrom = standarddatetimefrom;
        }
    }
}
