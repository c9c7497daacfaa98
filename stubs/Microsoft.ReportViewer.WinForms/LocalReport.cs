// Stand-in for the ReportViewer's LocalReport: a report definition (RDLC) with its subreports and data sources.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private readonly Dictionary<string, XDocument> _subreports = new Dictionary<string, XDocument>();

        public string DisplayName { get; set; }

        internal XDocument ReportDefinition { get; private set; }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        internal Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Nothing in this stub ever raises SubreportProcessing, whereas the real LocalReport
        /// raises it for each subreport while rendering so that handlers can supply its data
        /// sources.
        /// </summary>
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters) Parameters[p.Name] = p.Value;
        }

        public void LoadReportDefinition(Stream report) => ReportDefinition = Load(report);

        public void LoadSubreportDefinition(string reportName, Stream report) => _subreports[reportName] = Load(report);

        private static XDocument Load(Stream report) => XDocument.Load(report ?? throw new ArgumentNullException(nameof(report)));
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Value = value; }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(string reportPath, IList<ReportParameterInfo> parameters)
        {
            ReportPath = reportPath;
            Parameters = parameters;
        }

        public string ReportPath { get; }
        public IList<ReportParameterInfo> Parameters { get; }
        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();
    }

    public class ReportParameterInfo
    {
        public ReportParameterInfo(string name, IList<string> values)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; }
        public IList<string> Values { get; }
    }
}
