/*
 * Builds the wage-basis report. The view loads an embedded report definition into a report viewer
 * and, when asked, passes the viewer and this report's items to a month-report view model. The
 * helper class turns one person's per-activity time totals into a single line of text. That line
 * can be given in whole and half days, in half hours, as hourly pay or as a fixed wage, each
 * optionally followed by a meal ticket count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.Entity;
using Microsoft.Reporting.WinForms;
using Lantavex.UI.Generic;
using Lantavex.UI.Desktop;
using Lantavex.Base;
using Csbehere.Properties;
using Csbehere.Utils;
using Csbehere.SpecificControls;
using JalnoTro;

namespace Csbehere.Modules.PodkladyKeMzdam
{
    /// <summary>
    /// Registers the view as a module under the key "ReportForWages" at tree position
    /// Vyhodnoceni.Vykazy, with the simple access level.
    /// </summary>
    class PodkladyKeMzdamModuleInfo : ModuleInfoAttribute
    {
        public PodkladyKeMzdamModuleInfo() : base("ReportForWages", TreePositions.Vyhodnoceni.Vykazy, Labels.PodkladyKeMzdam, AccessLevelNames.Simple) { }
    }

    [PodkladyKeMzdamModuleInfo]
    public partial class PodkladyKeMzdamV
    {
        public PodkladyKeMzdamV()
        {
            InitializeComponent();

            _reportViewer.LocalReport.DisplayName = Labels.PodkladyKeMzdam;
            // The definition is read from a byte resource, so the viewer needs no report file on
            // disk.
            _reportViewer.LocalReport.LoadReportDefinition(new MemoryStream(Properties.Resources.PodkladyKeMzdam));
            DataContext = new MonthReportVM();
        }

        /// <summary>
        /// Rendering is left to the view model; the viewer, a false flag and this report's item
        /// list are passed through as they are.
        /// </summary>
        private void Show_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((MonthReportVM)DataContext).Show(_reportViewer, false, PodkladyKeMzdamReport.Items);
        }
    }

    /// <summary>
    /// Pairs an activity with the total time a person spent on it and the individual presences that
    /// make up that time.
    /// </summary>
    class activityandtime
    {
        internal activity activity;
        internal TimeSpan ts;
        internal List<onepresence> presences;

        internal static string GetDescriptionFor_Days(IEnumerable<activityandtime> activities, double dayhours, double shiftcount, int mealtickets)
        {
            // Worked days count worktime activities only and round down to half days: 37 hours
            // with dayhours 8 gives 37 / 8 * 2 = 9.25, truncated to 9, halved to 4.5.
            double totaldays = Math.Truncate(TimeSpan.FromTicks(activities.Where(a => a.activity.presencemode == PresenceMode.worktime).Sum(a => a.ts.Ticks)).TotalHours / dayhours * 2) / 2;
            // Time from all activities, in half days, minus the planned shift count; a positive
            // value is time beyond the shifts and a negative one is shifts not covered by any
            // activity.
            var totalnotablecountdays = Math.Truncate(TimeSpan.FromTicks(activities.Sum(a => a.ts.Ticks)).TotalHours / dayhours * 2) / 2 - shiftcount;
            // Excess time is taken out of the worked days so it is reported once, as overtime: 80
            // worktime hours plus 16 hours of leave at 8 hours a day against 11 shifts gives 12 -
            // 11 = 1, so 10 worked days become 9 plus 1 day of overtime; worked days never drop
            // below zero.
            if (totalnotablecountdays > 0)
            {
                totaldays -= totalnotablecountdays;
                if (totaldays < 0) totaldays = 0;
            }

            var descr = string.Format(Labels.Odpracoval_0_Dni, totaldays);
            foreach (var g in activities
                .Where(a => a.activity.presencemode != PresenceMode.worktime)
                .OrderBy(a => a.activity.name)
                )
            {
                // Non-worktime activities are listed alphabetically, each with its own half-day
                // count; those whose presence mode reports days also list their presences'
                // descriptions.
                descr += ", " + (Math.Truncate(g.ts.TotalHours / dayhours * 2) / 2) + Labels.MezeraDniMezera + g.activity.name;
                if (g.activity.presencemode.ReportDays())
                {
                    descr += " (" + string.Join(", ", g.presences.Select(p => p.description)) + ")";
                }
            }
            // Truncated to half days again because shiftcount need not be a multiple of one half.
            if (totalnotablecountdays > 0)
            {
                descr += ", " + string.Format(Labels._0_DniPrescas, Math.Truncate(totalnotablecountdays * 2) / 2);
            }
            else if (totalnotablecountdays < 0)
            {
                descr += ", " + string.Format(Labels.NeomluvenaAbsence_0_Dni, Math.Truncate(-totalnotablecountdays * 2) / 2);
            }
            if (mealtickets > 0)
            {
                descr += ", " + Labels.Stravenky + " " + mealtickets;
            }
            return descr;
        }

        internal static string GetDescriptionFor_Hours(IEnumerable<activityandtime> activities, double shifthours, int mealtickets)
        {
            // Same scheme as the day variant but in hours: 7.8 hours becomes 15.6 half hours,
            // truncated to 15, giving 7.5.
            double totalhours = Math.Truncate(TimeSpan.FromTicks(activities.Where(a => a.activity.presencemode == PresenceMode.worktime).Sum(a => a.ts.Ticks)).TotalHours * 2) / 2;
            var totalnotablecounthours = Math.Truncate(TimeSpan.FromTicks(activities.Sum(a => a.ts.Ticks)).TotalHours * 2) / 2 - shifthours;
            if (totalnotablecounthours > 0)
            {
                totalhours -= totalnotablecounthours;
                if (totalhours < 0) totalhours = 0;
            }
            var descr = string.Format(Labels.Odpracoval_0_Hodin, totalhours);
            foreach (var g in activities
                .Where(a => a.activity.presencemode != PresenceMode.worktime)
                .OrderBy(a => a.activity.name)
                )
            {
                descr += ", " + (Math.Truncate(g.ts.TotalHours * 2) / 2) + " " + Labels.Hodin_LC + " " + g.activity.name;
            }
            if (totalnotablecounthours > 0)
            {
                descr += ", " + (Math.Truncate(totalnotablecounthours * 2) / 2) + " " + Labels.HodinPrescas_LC;
            }
            else if (totalnotablecounthours < 0)
            {
                descr += ", " + string.Format(Labels.NeomluvenaAbsence_0_Hodin, Math.Truncate(-totalnotablecounthours * 2) / 2);
            }
            if (mealtickets > 0)
            {
                descr += ", " + Labels.Stravenky + " " + mealtickets;
            }
            return descr;
        }

        internal static string GetDescriptionFor_WageByHours(IEnumerable<activityandtime> activities, double hourlywage, int mealtickets)
        {
            // Only whole hours are paid: 37.75 worktime hours at 150 an hour give 37 × 150 = 5550,
            // formatted as currency of the current culture.
            var totalhours = Math.Truncate(TimeSpan.FromTicks(activities.Where(a => a.activity.presencemode == PresenceMode.worktime).Sum(a => a.ts.Ticks)).TotalHours);
            var total = string.Format("{0:C}", totalhours * hourlywage);
            if (mealtickets > 0)
            {
                total += ", " + Labels.Stravenky + " " + mealtickets;
            }

            return total;
        }

        internal static string GetDescriptionFor_FixedWage(double fixedwage, int mealtickets)
        {
            var total = string.Format("{0:C}", fixedwage);
            if (mealtickets > 0)
            {
                total += ", " + Labels.Stravenky + " " + mealtickets;
            }
            return total;
        }
    }

    public class reportitem
    {
        public string personname { get; set; }
        public string activityname { get; set; }
    }
}
