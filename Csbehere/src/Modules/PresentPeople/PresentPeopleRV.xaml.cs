/*
 * Shows present people in a local report: the main report lists person groups, and a subreport
 * lists each group's people. The constructor loads both definitions from embedded resources and
 * hooks subreport processing. SetPeople must then be called to store the people and bind the
 * groups. The report engine calls the handler for each subreport instance, and the handler filters
 * the stored list by the single group id parameter.
 */
using JalnoTro;
using CSBeHereEFPlus;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Lantavex.UI.Desktop;
using Microsoft.Reporting.WinForms;

namespace Csbehere.Modules.PresentPeople
{
    /// <summary>
    /// Interaction logic for PresentPeopleRV.xaml
    /// </summary>
    public partial class PresentPeopleRV : UserModule
    {
        /// <summary>
        /// Shared between SetPeople and the subreport handler, which filters it per group.
        /// </summary>
        List<personstate> items;
        public PresentPeopleRV()
        {
            InitializeComponent();
            _reportViewer.LocalReport.DisplayName = "Přehled přítomných";
            _reportViewer.LocalReport.LoadReportDefinition(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Csbehere.Reports.PresentPeopleMain.rdlc"));
            _reportViewer.LocalReport.LoadSubreportDefinition("Subreport", System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Csbehere.Reports.PresentPeople.rdlc"));
            _reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
        }

        internal void SetPeople(IEnumerable<personstate> aitems)
        {
            items = aitems.ToList();
            var pgs = items.Select(p => p.person.persongroup).Distinct()
                .OrderBy(pg => pg?.name)
                .Select(pg => pg ?? new persongroup() { persongroupid = -1, name = "bez třídy" }).ToList();
            _reportViewer.LocalReport.DataSources.Clear();
            _reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DSPersongroup", pgs));
            _reportViewer.RefreshReport();
        }

        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            if (e.ReportPath == "Subreport")
            {
                var pgidtext = e.Parameters.Single().Values.Single();
                // "-1" maps back to null, so the filter matches people whose group id is null; for
                // example, "7" selects group 7.
                int? pgid = pgidtext == "-1" ? (int?)null : int.Parse(pgidtext);
                e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DSPerson",
                    items.Where(i => i.person.persongroupid == pgid).OrderBy(p => p.person.lastname)
                                .ThenBy(p => p.person.firstname).Select(
                                    p => new { firstname = p.firstname, lastname = p.lastname, fromtime = p.fromtime, device = p.DeviceName, team = p.person.team.name }
                                ).ToList()));
            }



        }
    }
}
