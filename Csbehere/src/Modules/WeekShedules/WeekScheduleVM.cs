/*
 * View model for editing a weekschedule entity and its shifts. Shifts are added or changed through
 * the ShiftEditorV dialog, which works in one of two modes chosen by IsFloating: the floating mode
 * edits min and max start and end times plus a standard start, and the other mode edits a single
 * start and end. Each shift's PropertyChanged is subscribed, so any edit raises notifications for
 * MaxWeekHours and the schedule's HoursSum. DoSetCurrentItem moves these subscriptions to the new
 * item and clears the cached floating flag. Validate checks the standard start against the start
 * window in floating mode, and Save checks the non-floating windows and drops tracked shifts that
 * belong to no schedule before the base save.
 */
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace Csbehere.Modules.WeekShedules
{
    public class WeekScheduleVM : ItemVMBase<weekschedule>
    {
        /// <summary>
        /// Cached floating flag; null means the next read takes it from CurrentItem, and
        /// DoSetCurrentItem resets it to null.
        /// </summary>
        private bool? _isFloating;

        public double MaxWeekHours
        {
            get
            {
                // Adds up maxtime across all shifts, in hours; for example five shifts with a
                // maxtime of 8:30 give 42.5, and an empty shift list gives 0.
                return CurrentItem.shifts.Sum(ss => ss.maxtime.TotalHours);
            }
        }

        public Boolean IsFloating
        {
            get { return _isFloating ?? (_isFloating = CurrentItem.IsFloating).Value; }
            set
            {
                // Runs only when the value really changes. Turning floating off also calls
                // MakeNotFloating on the entity, while turning it on changes only the cached flag.
                if (SetProperty(ref _isFloating, value, nameof(IsFloating)))
                {
                    if (!value)
                    {
                        CurrentItem.MakeNotFloating();
                    }
                }
            }
        }

        public RelayCommand AppendShift
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new RelayCommand(appendShift);
            }
        }

        private void appendShift()
        {
            // Takes the latest shift by weekday and then by earliest start, and uses it to propose
            // the values for the new shift.
            var ls = CurrentItem.shifts.OrderBy(s => s.weekday).ThenBy(s => s.minfromtime).LastOrDefault();
            // Proposes the day after the last shift by adding one to its enum value, for example
            // Tuesday to Wednesday. It proposes Monday when there are no shifts and stays on
            // Sunday instead of wrapping.
            var w = ls == null ? EnumDay.Monday : ls.weekday == EnumDay.Sunday ? EnumDay.Sunday : (EnumDay)((Int16)ls.weekday + 1);
            if (IsFloating)
            {
                // When there is no previous shift, the defaults are 08:00 to 16:30 with 8 hours
                // and a standard start of 08:00.
                var ft = ls?.minfromtime ?? new TimeSpan(08, 0, 0);
                var xft = ls?.maxfromtime ?? new TimeSpan(08, 0, 0);
                var tt = ls?.mintotime ?? new TimeSpan(16, 30, 0);
                var xtt = ls?.maxtotime ?? new TimeSpan(16, 30, 0);
                var h = ls?.hours ?? new decimal(8);
                var sft = ls?.standardfromtime ?? new TimeSpan(08, 0, 0);

                // The dialog returns the edited values through the ref arguments. Only a true
                // result adds a shift, so cancelling leaves the schedule unchanged.
                if (new ShiftEditorV().Execute(ref w, ref ft, ref xft, ref tt, ref xtt, ref h, ref sft))
                {
                    var s = new shift { weekday = w, minfromtime = ft, maxfromtime = xft, mintotime = tt, maxtotime = xtt, hours = h, standardfromtime = sft };
                    // The handler is attached so that later edits to the new shift refresh the
                    // hour totals.
                    s.PropertyChanged += item_PropertyChanged;
                    CurrentItem.shifts.Add(s);
                }
            }
            else
            {
                var ft = ls?.minfromtime ?? new TimeSpan(08, 0, 0);
                var tt = ls?.mintotime ?? new TimeSpan(16, 30, 0);
                var h = ls?.hours ?? new decimal(8);

                if (new ShiftEditorV().Execute(ref w, ref ft, ref tt, ref h))
                {
                    // In non-floating mode the shift is created through fromtime and totime
                    // instead of the min/max pairs.
                    var s = new shift { weekday = w, fromtime = ft, totime = tt, hours = h };
                    s.PropertyChanged += item_PropertyChanged;
                    CurrentItem.shifts.Add(s);
                }
            }
        }

        public RelayCommand<shift> EditShift
        {
            get
            {
                return new RelayCommand<shift>(s => editShift(s));
            }
        }

        /// <summary>
        /// Edits the shift in place and copies the dialog values back only if the dialog returns
        /// true.
        /// </summary>
        private void editShift(shift s)
        {
            var w = s.weekday;
            
            if (IsFloating)
            {
                var ft = s.minfromtime;
                var xft = s.maxfromtime;
                var tt = s.mintotime;
                var xtt = s.maxtotime;
                var h = s.hours;
                var sft = s.standardfromtime;

                if (new ShiftEditorV().Execute(ref w, ref ft, ref xft, ref tt, ref xtt, ref h, ref sft))
                {
                    s.weekday = w;
                    s.minfromtime = ft;
                    s.maxfromtime = xft;
                    s.mintotime = tt;
                    s.maxtotime = xtt;
                    s.hours = h;
                    s.standardfromtime = sft;
                    // Refreshing the default view reapplies the weekday and start-time sorting
                    // after the values change.
                    System.Windows.Data.CollectionViewSource.GetDefaultView(CurrentItem.shifts).Refresh();
                }
            }
            else
            {
                // The dialog starts from the min start and end, but on confirm the result is
                // written through fromtime and totime.
                var ft = s.minfromtime;
                var tt = s.mintotime;
                var h = s.hours;

                if (new ShiftEditorV().Execute(ref w, ref ft, ref tt, ref h))
                {
                    s.weekday = w;
                    s.fromtime = ft;
                    s.totime = tt;
                    s.hours = h;
                    System.Windows.Data.CollectionViewSource.GetDefaultView(CurrentItem.shifts).Refresh();
                }
            }
        }

        /// <summary>
        /// Handlers are removed from the old item's shifts before the switch, so shifts that are no
        /// longer shown stop raising totals on this view model.
        /// </summary>
        protected override void DoSetCurrentItem(weekschedule value)
        {
            if (CurrentItem != null)
            {
                foreach (var s in CurrentItem.shifts)
                {
                    s.PropertyChanged -= item_PropertyChanged;
                }
            }

            base.DoSetCurrentItem(value);
            // Clearing the cache makes IsFloating read the new item's own flag.
            _isFloating = null;

            foreach (var s in CurrentItem.shifts)
            {
                s.PropertyChanged += item_PropertyChanged;
            }

            // Sorts the shift list by weekday and then by earliest start; the edit paths refresh
            // the view to keep this order.
            System.Windows.Data.CollectionViewSource.GetDefaultView(CurrentItem.shifts).SortDescriptions.Add(new SortDescription(nameof(shift.weekday), ListSortDirection.Ascending));
            System.Windows.Data.CollectionViewSource.GetDefaultView(CurrentItem.shifts).SortDescriptions.Add(new SortDescription(nameof(shift.minfromtime), ListSortDirection.Ascending));
        }

        public override string TabTitle
        {
            get
            {
                return "Týdenní rozvrh: " + CurrentItem.name;
            }
        }

        /// <summary>
        /// Base validation runs first, and any failure stops the checks that follow.
        /// </summary>
        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            if (IsFloating)
            {
                foreach (var s in CurrentItem.shifts)
                {
                    // For a normal window the standard start must lie within it; for example, with
                    // min 07:00 and max 09:00, 06:30 and 09:30 are both rejected.
                    if (s.maxfromtime > s.minfromtime)
                    {
                        if (s.standardfromtime < s.minfromtime)
                        {
                            MessageBox.Show("Standardní začátek směny nesmí ležet před nejčasnějším začátkem směny!");
                            return false;
                        }
                        if (s.standardfromtime > s.maxfromtime)
                        {
                            MessageBox.Show("Standardní začátek směny nesmí ležet po nejpozdějším začátku směny!");
                            return false;
                        }
                    }
                    else
                    {
                        // When the window is a single instant, the standard start must equal it;
                        // when reversed, it fails only if it is both before the min and after the max.
                        if ((s.standardfromtime < s.minfromtime && s.standardfromtime > s.maxfromtime) || (s.maxfromtime == s.minfromtime && s.standardfromtime != s.minfromtime))
                        {
                            MessageBox.Show("Standardní začátek směny nesmí ležet před nejčasnějším začátkem směny!");
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        protected override bool Save()
        {
            // Non-floating shifts must have windows that collapse to a single instant with the
            // standard start equal to it. A mismatch throws instead of returning false, which
            // aborts the save.
            if (!IsFloating)
            {
                foreach (var s in CurrentItem.shifts)
                {
                    if (s.maxfromtime != s.minfromtime)
                    {
                        throw new InvalidOperationException(nameof(s.maxfromtime) + " != " + nameof(s.minfromtime));
                    }
                    if (s.standardfromtime != s.minfromtime)
                    {
                        throw new InvalidOperationException(nameof(s.standardfromtime) + " != " + nameof(s.minfromtime));
                    }
                    if (s.maxtotime != s.mintotime)
                    {
                        throw new InvalidOperationException(nameof(s.maxtotime) + " != " + nameof(s.mintotime));
                    }
                }
            }

            // Tracked shifts that no longer belong to any schedule are removed from the context so
            // that the base save does not keep them.
            foreach (var ent in dbctx.ChangeTracker.Entries<shift>())
            {
                if(ent.Entity.weekschedule == null)
                {
                    dbctx.shifts.Remove(ent.Entity);
                }
            }

            return base.Save();
        }

        /// <summary>
        /// A change to any property of any shift raises both the view model's and the entity's
        /// total notifications.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(MaxWeekHours));
            CurrentItem.RaisePropertyChanged(nameof(weekschedule.HoursSum));
        }

        ItemsAndChecked<freeblockcat> _scheduleFreeBlockCats;

        public ItemsAndChecked<freeblockcat> ScheduleFreeBlockCats
        {
            get
            {
                if(_scheduleFreeBlockCats == null)
                {
                    // The list is built on the first read from every freeblockcat in the context,
                    // together with the current schedule's own categories, and is kept after that.
                    _scheduleFreeBlockCats = new ItemsAndChecked<freeblockcat>(dbctx.freeblockcats.ToList(), CurrentItem.freeblockcats);
                }

                return _scheduleFreeBlockCats;
            }
        }
    }
}
