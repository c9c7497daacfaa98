namespace JalnoTro
{
    /// <summary>
    /// Reads the choices a PresenceMode name combines: Working, or NotWorking Excluded (no
    /// reporting), Included (counts into the presence total) or Registered (reported, not
    /// counted); even values from 2 use standard rounding, odd ones none.
    /// </summary>
    public static class PresenceModeExtensions
    {
        /// <summary>
        /// Counts into the presence total and balance: work, outside work and the Included modes.
        /// </summary>
        public static bool ToBeIncluded(this PresenceMode mode)
        {
            return mode == PresenceMode.Working || mode == PresenceMode.Outside
                || (mode >= PresenceMode.NotWorkingIncludedOnlyUsedReportingDaysStdRounding && mode <= PresenceMode.NotWorkingIncludedAlwaysReportingNoDaysNoRounding);
        }

        /// <summary>
        /// Is reported at all: everything but NotDefined and the Excluded modes.
        /// </summary>
        public static bool ToBeProcessed(this PresenceMode mode)
        {
            return mode == PresenceMode.Working || mode == PresenceMode.Outside
                || (mode >= PresenceMode.NotWorkingIncludedOnlyUsedReportingDaysStdRounding && mode <= PresenceMode.NotWorkingRegisteredAlwaysReportingNoDaysNoRounding);
        }

        /// <summary>
        /// A not-working mode after which arrival and departure times get standard rounding.
        /// </summary>
        public static bool IsNotWorkingRounding(this PresenceMode mode)
        {
            return mode >= PresenceMode.NotWorkingExcludedNoReportingStdRounding && mode <= PresenceMode.NotWorkingRegisteredAlwaysReportingNoDaysNoRounding
                && (short)mode % 2 == 0;
        }
    }
}
