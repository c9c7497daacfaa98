/*
 * Maps reporting types to row background brushes, gray for errors, admin approval and unknown
 * cards, white for full and partial approvals; any other type has no entry, so the dictionary
 * indexer throws KeyNotFoundException for it.
 */
using JalnoTro;
using System.Collections.Generic;
using System.Windows.Media;

namespace Csbehere.Utils
{
    public static class EnumConversions
    {
        public static Dictionary<ReportingType, Brush> ReportingTypeToBackground;
        static EnumConversions()
        {
            ReportingTypeToBackground = new Dictionary<ReportingType, Brush>();
            ReportingTypeToBackground.Add(ReportingType.Error, Brushes.Gray);
            ReportingTypeToBackground.Add(ReportingType.Approved, Brushes.White);
            ReportingTypeToBackground.Add(ReportingType.ApprovedPartially, Brushes.White);
            ReportingTypeToBackground.Add(ReportingType.ApprovedByUserAdministrator, Brushes.Gray);
            ReportingTypeToBackground.Add(ReportingType.CardUnknownAndLogged, Brushes.Gray);
        }
    }
}
