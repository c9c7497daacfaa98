using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csbehere.Properties;
using Csbehere.Utils;
using JalnoTro;
using Lantavex.Base;
using Microsoft.Reporting.WinForms;
using MilaLio;
using MilaLio.Utils;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// The month a report module shows and, for the work statements, its person (UserSelectBar):
    /// computes them through a PresenceComputer and hands the rows to the report.
    /// </summary>
    internal class MonthReportVM : VMBase
    {
        public DateTime SelectedMonth { get; set; } = DateTime.Today.StartOfMonth();

        public UserSelectBarVM UserSelectBar { get; } = new UserSelectBarVM();

        /// <summary>
        /// Of the chosen person (nothing while none is chosen), or else of every person the logged person
        /// sees. When some of them have changes not yet authorized, the report shows only if the user agrees.
        /// </summary>
        internal void Show(ReportViewer viewer, bool ofperson, Func<PresenceComputer, IEnumerable> rows)
        {
            var person = ofperson ? UserSelectBar.SelectedPerson : null;
            if (ofperson && person == null)
                return;
            using (var dbctx = new CsbehereDbContext())
            {
                var personids = person != null ? new[] { person.personid } : dbctx.GetVisiblePersons(App.LoggedPersonId).Select(p => p.personid).ToArray();
                var pc = new PresenceComputer(dbctx, SelectedMonth, SelectedMonth.AddMonths(1), personids);
                var notauth = pc.GetNotAuthPersons();
                if (notauth.Any() && MessageBox.Show(string.Format(Labels.DataUzivatelu_0_ObsahuNeautorizovane_Zobrazit, string.Join(", ", notauth.Select(p => p.lastnamefirstname))),
                        viewer.LocalReport.DisplayName, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    return;
                viewer.LocalReport.DataSources.Clear();
                viewer.LocalReport.DataSources.Add(new ReportDataSource("DSRows", rows(pc)));
                viewer.LocalReport.SetParameters(new[] { new ReportParameter("month", SelectedMonth.ToString("Y")) }
                    .Concat(person != null ? new[] { new ReportParameter("person", person.lastnamefirstname) } : new ReportParameter[0]));
                viewer.RefreshReport();
            }
        }

        /// <summary>
        /// The computed presence per person duty, with the meal tickets of each presence.
        /// </summary>
        internal static List<enrichedcombinedpresence> Duties(PresenceComputer pc)
        {
            var duties = PresenceUtils.computeenrichedcombinedpresence(pc).ToList();
            duties.ForEach(d => d.presence.fillmealtickes(d.mealticketsafterhours));
            return duties;
        }
    }
}
