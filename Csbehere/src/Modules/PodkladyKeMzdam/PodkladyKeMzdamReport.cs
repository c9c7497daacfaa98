/*
 * Builds the lines of a month's wage report from a PresenceComputer. Items takes the month's
 * duties from MonthReportVM, sorts them by last name and then first name, and asks Description for
 * each line's text. Description collects the duty's presences by activity, its shifts and its meal
 * tickets. It then passes them to the activityandtime formatter that matches the duty's reporting
 * type, and Items drops every duty whose text comes back null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Csbehere.Utils;
using JalnoTro;
using MilaLio;
using Csbehere.SpecificControls;

namespace Csbehere.Modules.PodkladyKeMzdam
{
    /// <summary>
    /// The lines of the wage report: one per person duty of the month, as its reporting type describes it.
    /// </summary>
    static class PodkladyKeMzdamReport
    {
        internal static List<reportitem> Items(PresenceComputer pc)
        {
            return MonthReportVM.Duties(pc).OrderBy(d => d.person.lastname).ThenBy(d => d.person.firstname)
                .Select(d => new reportitem { personname = d.person.lastnamefirstname, activityname = Description(d, pc) })
                .Where(i => i.activityname != null)
                .ToList();
        }

        /// <summary>
        /// Null for a duty that reports nothing.
        /// </summary>
        static string Description(enrichedcombinedpresence d, PresenceComputer pc)
        {
            // An activity's time is the sum of its presences' lengths, each measured against the
            // month start; for example, presences of 3 h and 4.5 h of one activity give 7.5 h.
            var activities = d.presence.GroupBy(p => p.activity)
                .Select(g => new activityandtime { activity = g.Key, ts = TimeSpan.FromTicks(g.Sum(p => p.getlength(pc.startdate).Ticks)), presences = g.ToList() })
                .ToList();
            // Only this person's shifts booked to this duty count, so a person with two duties
            // splits their shifts between two lines.
            var shifts = pc.personshifts[d.person.personid].Where(s => s.persondutyid == d.persondutyid).ToList();
            // A presence with no meal ticket count adds 0.
            var mealtickets = d.presence.Sum(p => p.mealtickets ?? 0);
            switch (d.reportingtype)
            {
                case ReportingType.Days:
                    return activityandtime.GetDescriptionFor_Days(activities, (double)d.dayhours, shifts.Count, mealtickets);
                case ReportingType.Hours:
                    return activityandtime.GetDescriptionFor_Hours(activities, (double)shifts.Sum(s => s.hours), mealtickets);
                case ReportingType.WageByHours:
                    return activityandtime.GetDescriptionFor_WageByHours(activities, (double)d.hourlywage, mealtickets);
                case ReportingType.FixedWage:
                    return activityandtime.GetDescriptionFor_FixedWage((double)d.fixedwage, mealtickets);
                // Any other reporting type returns null, and Items filters that line out.
                default:
                    return null;
            }
        }
    }
}
