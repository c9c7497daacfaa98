using System;
using System.Collections.Generic;
using System.Linq;
using Csbehere.SpecificControls;
using MilaLio;

namespace Csbehere.Modules.VykazPrace
{
    /// <summary>
    /// The rows of the work statements, from the computed presence of their month.
    /// </summary>
    static class VykazPraceReport
    {
        /// <summary>
        /// One row per presence, in time order; its days come from the hours of a day of its duty.
        /// </summary>
        internal static List<datefromtoandactivity> Rows(PresenceComputer pc)
        {
            return MonthReportVM.Duties(pc).SelectMany(d => d.presence, (d, p) =>
            {
                var row = new datefromtoandactivity { date = p.from.Value.Date, from = p.from, to = p.to, activity = p.activity, length = p.getlength(pc.startdate), descr = p.description, mealtickets = p.mealtickets ?? 0 };
                row.days = row.daycount(d.dayhours);
                return row;
            }).OrderBy(r => r.from).ToList();
        }

        /// <summary>
        /// The same rows summed per activity over the month.
        /// </summary>
        internal static List<datefromtoandactivity> SumPerActivity(PresenceComputer pc)
        {
            return Rows(pc).GroupBy(r => r.activity).OrderBy(g => g.Key.name)
                .Select(g => new datefromtoandactivity { date = pc.startdate, activity = g.Key, length = TimeSpan.FromTicks(g.Sum(r => r.length.Value.Ticks)), days = g.Sum(r => r.days), mealtickets = g.Sum(r => r.mealtickets) })
                .ToList();
        }
    }
}
