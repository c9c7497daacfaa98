using JalnoTro;

namespace Csbehere.Utils
{
    /// <summary>
    /// How the month reports treat an activity's PresenceMode, read from the mode's name: the
    /// NotWorking Included (4–11) and Registered (12–19) modes are reported in their own columns,
    /// OnlyUsed or Always, with or without the list of days.
    /// </summary>
    public static class PresenceModeReportingExtensions
    {
        /// <summary>Gets its own columns in the month reports: the Included and Registered modes.</summary>
        public static bool ReportIndividually(this PresenceMode mode)
            => mode >= PresenceMode.NotWorkingIncludedOnlyUsedReportingDaysStdRounding && mode <= PresenceMode.NotWorkingRegisteredAlwaysReportingNoDaysNoRounding;

        /// <summary>Reported with the list of its days (the ReportingDays modes).</summary>
        public static bool ReportDays(this PresenceMode mode)
            => mode.ReportIndividually() && ((short)mode - 4) % 4 < 2;

        /// <summary>Reported even when nobody used it in the period (the Always modes).</summary>
        public static bool IsAlways(this PresenceMode mode)
            => mode.ReportIndividually() && ((short)mode - 4) / 4 % 2 == 1;

        /// <summary>Reported as registered time without counting into the presence total.</summary>
        public static bool ToBeRegistered(this PresenceMode mode)
            => mode >= PresenceMode.NotWorkingRegisteredOnlyUsedReportingDaysStdRounding && mode <= PresenceMode.NotWorkingRegisteredAlwaysReportingNoDaysNoRounding;
    }
}
