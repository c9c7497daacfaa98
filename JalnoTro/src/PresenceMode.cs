/*
 * Gives each presence mode a fixed short. Values 0 and 1 are the basic states, 2 to 19 list the
 * not-working combinations in blocks, and Outside adds 20. Every other member only aliases one of
 * these numbers, so ToString on a shared value may print any of its names.
 */
namespace JalnoTro
{
    /// <summary>
    /// Values are stored as short, so renumbering breaks saved rows. Names combine four choices:
    /// Excluded, Included or Registered; OnlyUsed or Always reporting; Days or NoDays; StdRounding
    /// or NoRounding.
    /// </summary>
    public enum PresenceMode : short
    {
        /// <summary>
        /// Zero is default(PresenceMode), so an unset field reads as NotDefined.
        /// </summary>
        NotDefined = 0,
        Working = 1,
        /// <summary>
        /// Each later pair differs only in rounding, even values with StdRounding and odd with
        /// NoRounding.
        /// </summary>
        NotWorkingExcludedNoReportingStdRounding = 2,
        /// <summary>
        /// Excluded comes only with NoReporting, so it spans just 2 and 3, while Included and
        /// Registered take eight values each.
        /// </summary>
        NotWorkingExcludedNoReportingNoRounding = 3,
        /// <summary>
        /// Within the Included block from 4, Always adds 4, NoDays adds 2 and NoRounding adds 1;
        /// for example 4 + 4 + 2 = 10 is NotWorkingIncludedAlwaysReportingNoDaysStdRounding.
        /// </summary>
        NotWorkingIncludedOnlyUsedReportingDaysStdRounding = 4,
        NotWorkingIncludedOnlyUsedReportingDaysNoRounding = 5,
        NotWorkingIncludedOnlyUsedReportingNoDaysStdRounding = 6,
        NotWorkingIncludedOnlyUsedReportingNoDaysNoRounding = 7,
        NotWorkingIncludedAlwaysReportingDaysStdRounding = 8,
        NotWorkingIncludedAlwaysReportingDaysNoRounding = 9,
        NotWorkingIncludedAlwaysReportingNoDaysStdRounding = 10,
        NotWorkingIncludedAlwaysReportingNoDaysNoRounding = 11,
        /// <summary>
        /// The Registered block repeats the Included order shifted by eight, so 4 maps to 12 and 11
        /// maps to 19.
        /// </summary>
        NotWorkingRegisteredOnlyUsedReportingDaysStdRounding = 12,
        NotWorkingRegisteredOnlyUsedReportingDaysNoRounding = 13,
        NotWorkingRegisteredOnlyUsedReportingNoDaysStdRounding = 14,
        NotWorkingRegisteredOnlyUsedReportingNoDaysNoRounding = 15,
        NotWorkingRegisteredAlwaysReportingDaysStdRounding = 16,
        NotWorkingRegisteredAlwaysReportingDaysNoRounding = 17,
        NotWorkingRegisteredAlwaysReportingNoDaysStdRounding = 18,
        NotWorkingRegisteredAlwaysReportingNoDaysNoRounding = 19,
        Empty = NotDefined,
        Work = Working,
        AT_WORK = Working,
        Full = NotWorkingExcludedNoReportingStdRounding,
        /// <summary>
        /// Outside is the only member after 19 with a new value, and it fits none of the four
        /// choices.
        /// </summary>
        Outside = 20,
        nerozhodne = NotDefined,
        Present = Working,
        worktime = Working,
        /// <summary>
        /// From here each alias maps one to one onto values 2 to 19, in the same order.
        /// </summary>
        NezapocitavanaNevykStd = NotWorkingExcludedNoReportingStdRounding,
        NezapocitavanaNevykNoZaokrBypracnd = NotWorkingExcludedNoReportingNoRounding,
        ZapocitavanaVykUsedStandWdystopSwitch = NotWorkingIncludedOnlyUsedReportingDaysStdRounding,
        ZapocitavanaVykUsedNoZaokrWdystopSwitch = NotWorkingIncludedOnlyUsedReportingDaysNoRounding,
        ZapocitavanaVykUsedStandWodystopSwitch = NotWorkingIncludedOnlyUsedReportingNoDaysStdRounding,
        ZapocitavanaVykUsedNoZaokrWodystopSwitch = NotWorkingIncludedOnlyUsedReportingNoDaysNoRounding,
        ZapocitavanaVykAllStandWdystopSwitch = NotWorkingIncludedAlwaysReportingDaysStdRounding,
        ZapocitavanaVykAllNoZaokrWdystopSwitch = NotWorkingIncludedAlwaysReportingDaysNoRounding,
        ZapocitavanaVykAllStandWodystopSwitch = NotWorkingIncludedAlwaysReportingNoDaysStdRounding,
        ZapocitavanaVykAllNoZaokrWodystopSwitch = NotWorkingIncludedAlwaysReportingNoDaysNoRounding,
        /// <summary>
        /// These eight aliases cover the Registered values 12 to 19.
        /// </summary>
        EvidovanaVykUsedStandWdystopSwitch = NotWorkingRegisteredOnlyUsedReportingDaysStdRounding,
        EvidovanaVykUsedNoZaokrWdystopSwitch = NotWorkingRegisteredOnlyUsedReportingDaysNoRounding,
        EvidovanaVykUsedStandWodystopSwitch = NotWorkingRegisteredOnlyUsedReportingNoDaysStdRounding,
        EvidovanaVykUsedNoZaokrWodystopSwitch = NotWorkingRegisteredOnlyUsedReportingNoDaysNoRounding,
        EvidovanaVykAllStandWdystopSwitch = NotWorkingRegisteredAlwaysReportingDaysStdRounding,
        EvidovanaVykAllNoZaokrWdystopSwitch = NotWorkingRegisteredAlwaysReportingDaysNoRounding,
        EvidovanaVykAllStandWodystopSwitch = NotWorkingRegisteredAlwaysReportingNoDaysStdRounding,
        EvidovanaVykAllNoZaokrWodystopSwitch = NotWorkingRegisteredAlwaysReportingNoDaysNoRounding,
    }
}
