/*
 * Maps enum values to the texts shown to users, one static dictionary per enum, filled once when
 * the class is first used. Each map is built by a collection initializer, which calls Add, so a
 * repeated key throws during type initialization and every later use of EnumNames then fails with
 * TypeInitializationException. Texts come either from Properties.Labels or from hard-coded Czech
 * literals; label values are read only at that first initialization, so later changes in what
 * Labels returns do not reach these maps. Indexer lookups throw KeyNotFoundException for any
 * unlisted value, so callers should use TryGetValue there.
 */
using System.Collections.Generic;

using JalnoTro;

using MilaLio.Const;

namespace Csbehere.commoncs
{
    /// <summary>
    /// All maps are shared by the whole process and none is read-only, so adding, removing or
    /// changing an entry affects every screen that reads it.
    /// </summary>
    public static class EnumNames
    {
        /// <summary>
        /// Of the 19 entries only Work takes a resource label; the rest are literals. The
        /// Započítávaná and Evidovaná groups each hold eight entries, one per combination of the
        /// three two-way choices spelled out in the texts, while Nezapočítávaná has only its two
        /// rounding variants. This map is a plain field, so the reference itself can also be
        /// replaced.
        /// </summary>
        public static Dictionary<PresenceMode, string> PresenceModeNames = new Dictionary<PresenceMode, string>() {
            { PresenceMode.Work, Properties.Labels.PresenceMode_Working },
            { PresenceMode.NezapocitavanaNevykStd, "Nezapočítávaná, nevykazovaná, std. zaokrouhlování prac. doby" },
            { PresenceMode.NezapocitavanaNevykNoZaokrBypracnd, "Nezapočítávaná, nevykazovaná, bez zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykUsedStandWdystopSwitch, "Započítávaná, vykazovaná jen použitá, včetně dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykUsedNoZaokrWdystopSwitch, "Započítávaná, vykazovaná jen použitá, včetně dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykUsedStandWodystopSwitch, "Započítávaná, vykazovaná jen použitá, bez dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykUsedNoZaokrWodystopSwitch, "Započítávaná, vykazovaná jen použitá, bez dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykAllStandWdystopSwitch, "Započítávaná, vykazovaná vždy, včetně dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykAllNoZaokrWdystopSwitch, "Započítávaná, vykazovaná vždy, včetně dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykAllStandWodystopSwitch, "Započítávaná, vykazovaná vždy, bez dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.ZapocitavanaVykAllNoZaokrWodystopSwitch, "Započítávaná, vykazovaná vždy, bez dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykUsedStandWdystopSwitch, "Evidovaná, vykazovaná jen použitá, včetně dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykUsedNoZaokrWdystopSwitch, "Evidovaná, vykazovaná jen použitá, včetně dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykUsedStandWodystopSwitch, "Evidovaná, vykazovaná jen použitá, bez dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykUsedNoZaokrWodystopSwitch, "Evidovaná, vykazovaná jen použitá, bez dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykAllStandWdystopSwitch, "Evidovaná, vykazovaná vždy, včetně dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykAllNoZaokrWdystopSwitch, "Evidovaná, vykazovaná vždy, včetně dnů, bez zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykAllStandWodystopSwitch, "Evidovaná, vykazovaná vždy, bez dnů, std. zaokrouhlování prac. doby" },
            { PresenceMode.EvidovanaVykAllNoZaokrWodystopSwitch, "Evidovaná, vykazovaná vždy, bez dnů, bez zaokrouhlování prac. doby" }
        };

        /// <summary>
        /// Four entries, all literals, so these texts stay fixed whatever the Labels resources
        /// return.
        /// </summary>
        public static Dictionary<DeviceTechId, string> DeviceTechIdNames = new Dictionary<DeviceTechId, string>() {
            { DeviceTechId.CUTTER, "CUTTER 125kHz" },
            { DeviceTechId.SOFTWARE, "Softwarový přístup" },
            { DeviceTechId.ELVIS, "ELVIs" },
            { DeviceTechId.LANTAVEX, "LANTAVEX" }
        };

        /// <summary>
        /// EM and EMOEM both show the CipEM label, so a shown text cannot be mapped back to a
        /// single KeyTechId.
        /// </summary>
        public static Dictionary<KeyTechId, string> KeyTechIdNames = new Dictionary<KeyTechId, string>() {
            { KeyTechId.EMCSD1, Properties.Labels.CipRFID_Neznamy },
            { KeyTechId.EM, Properties.Labels.CipEM },
            { KeyTechId.EMOEM, Properties.Labels.CipEM },
            { KeyTechId.MIFARE, Properties.Labels.CipMifare },
            { KeyTechId.MIVEZO, Properties.Labels.CipMIVEZO_Neznamy },
        };

        /// <summary>
        /// Six entries; DuringPresenceByRole appears only in this access map. The device,
        /// terminal-button and no-area maps below reuse the same labels for their five shared
        /// member names, so the same wording appears in all four lists.
        /// </summary>
        public static Dictionary<AreaAccessType, string> AccessTypeNames = new Dictionary<AreaAccessType, string>()
        {
            { AreaAccessType.NoAccess, Properties.Labels.ZadnyPristup },
            { AreaAccessType.Full, Properties.Labels.PlnyPrisstup },
            { AreaAccessType.DuringShift, Properties.Labels.JenVeSmene },
            { AreaAccessType.DuringPresenceByRole, Properties.Labels.JenVPritomnostiClenaRole },
            { AreaAccessType.DuringWeeklySchedule, Properties.Labels.VDanemTydennimRozvrhu },
            { AreaAccessType.DuringAdvancedSchedule, Properties.Labels.VDanemPokrocilemRozvrhu }
        };

        /// <summary>
        /// Texts name the rounding step: none, then 1, 5, 15 and 30 minutes, then 1 hour. No step
        /// length is stored here, so code that needs the minutes cannot take them from this map.
        /// </summary>
        public static Dictionary<RoundingUnit, string> RoundingUnitNames = new Dictionary<RoundingUnit, string>()
        {
            { RoundingUnit.Zadne, "Bez zaokrouhlení" },
            { RoundingUnit.Minuta, "1 minuta" },
            { RoundingUnit.Pet, "5 minut" },
            { RoundingUnit.Petnact, "15 minut" },
            { RoundingUnit.Tricet, "30 minut" },
            { RoundingUnit.Hodina, "1 hodina" }
        };

        /// <summary>
        /// Three entries: the two halves of a day and the whole day.
        /// </summary>
        public static Dictionary<DayFraction, string> DayFractionNames = new Dictionary<DayFraction, string>() {
            { DayFraction.FirstHalf, "První polovina" },
            { DayFraction.SecondHalf, "Druhá polovina" },
            { DayFraction.Whole, "Celý den" }
        };

        /// <summary>
        /// Day and Night show the same two texts as FirstHalf and SecondHalf in DayFractionNames,
        /// so a shown text alone does not say which enum it came from.
        /// </summary>
        public static Dictionary<DayPart, string> DayPartNames = new Dictionary<DayPart, string>() {
            { DayPart.Day, "První polovina" },
            { DayPart.Night, "Druhá polovina" }
        };

        /// <summary>
        /// Five entries; per their texts the two amount-only kinds differ in whether the amount is
        /// computed from hours or fixed.
        /// </summary>
        public static Dictionary<ReportingType, string> ReportingTypeNames = new Dictionary<ReportingType, string>() {
            { ReportingType.None, "Žádné" },
            { ReportingType.Days, "Dny" },
            { ReportingType.Hours, "Hodiny" },
            { ReportingType.OnlyAmountCalc, "Jen částka (dle hodin)" },
            { ReportingType.OnlyAmountFixed, "Jen částka (fixní)" }
        };

        /// <summary>
        /// Three conditions, each shown by a literal text rather than a resource label.
        /// </summary>
        public static Dictionary<ActivityXFormCondition, string> ActivityXFormConditionNames = new Dictionary<ActivityXFormCondition, string>()
        {
            { ActivityXFormCondition.OverMidnightNoEnd, "Přes půlnoc, bez odchodu" },
            { ActivityXFormCondition.Holidays, "Ve svátek" },
            { ActivityXFormCondition.WeeklySchedule, "Ve vybraném týdenním rozvrhu" }
        };

        /// <summary>
        /// From here on the maps are get-only auto-properties: the dictionary reference cannot be
        /// replaced after initialization, though entries can still be changed.
        /// WorkTimeChangeType.None is included, so looking it up does not throw.
        /// </summary>
        public static Dictionary<WorkTimeChangeType, string> WorkTimeChangeTypeNames { get; } = new Dictionary<WorkTimeChangeType, string>()
        {
            { WorkTimeChangeType.None, string.Empty },
            { WorkTimeChangeType.Created, Properties.Labels.VytvorenaPrezence },
            { WorkTimeChangeType.Changed, Properties.Labels.ZmenaPrezence },
            { WorkTimeChangeType.Deleted, Properties.Labels.SmazanaPrezence },
            { WorkTimeChangeType.PassDeleted, Properties.Labels.SmazanyPruchod }
        };

        /// <summary>
        /// Three levels, each read from a resource label at initialization.
        /// </summary>
        public static Dictionary<AccessControlLevel, string> AccessControlLevelNames { get; } = new Dictionary<AccessControlLevel, string>()
        {
            { AccessControlLevel.None, Properties.Labels.NeridiProstredi },
            { AccessControlLevel.Area, Properties.Labels.DleOblasti },
            { AccessControlLevel.Device, Properties.Labels.DleZarizeni }
        };

        /// <summary>
        /// Same five members and labels as TerminalButtonAccessTypeNames and NoAreaAccessTypeNames,
        /// so a wording change meant for all lists must be made in each map or in the shared label.
        /// </summary>
        public static Dictionary<DeviceAccessType, string> DeviceAccessTypeNames { get; } = new Dictionary<DeviceAccessType, string>()
        {
            { DeviceAccessType.NoAccess, Properties.Labels.ZadnyPristup },
            { DeviceAccessType.Full, Properties.Labels.PlnyPrisstup },
            { DeviceAccessType.DuringShift, Properties.Labels.JenVeSmene },
            { DeviceAccessType.DuringWeeklySchedule, Properties.Labels.VDanemTydennimRozvrhu },
            { DeviceAccessType.DuringAdvancedSchedule, Properties.Labels.VDanemPokrocilemRozvrhu }
        };

        public static Dictionary<TerminalButtonAccessType, string> TerminalButtonAccessTypeNames { get; } = new Dictionary<TerminalButtonAccessType, string>()
        {
            { TerminalButtonAccessType.NoAccess, Properties.Labels.ZadnyPristup },
            { TerminalButtonAccessType.Full, Properties.Labels.PlnyPrisstup },
            { TerminalButtonAccessType.DuringShift, Properties.Labels.JenVeSmene },
            { TerminalButtonAccessType.DuringWeeklySchedule, Properties.Labels.VDanemTydennimRozvrhu },
            { TerminalButtonAccessType.DuringAdvancedSchedule, Properties.Labels.VDanemPokrocilemRozvrhu }
        };

        /// <summary>
        /// Two entries, all sub-items or only the selected ones, both from resource labels.
        /// </summary>
        public static Dictionary<SubItemAccessType, string> SubItemAccessTypeNames { get; } = new Dictionary<SubItemAccessType, string>()
        {
            { SubItemAccessType.AllSubItems, Properties.Labels.Vse },
            { SubItemAccessType.SelectedSubItems, Properties.Labels.JenVybrane }
        };

        public static Dictionary<NoAreaAccessType, string> NoAreaAccessTypeNames { get; } = new Dictionary<NoAreaAccessType, string>()
        {
            { NoAreaAccessType.NoAccess, Properties.Labels.ZadnyPristup },
            { NoAreaAccessType.Full, Properties.Labels.PlnyPrisstup },
            { NoAreaAccessType.DuringShift, Properties.Labels.JenVeSmene },
            { NoAreaAccessType.DuringWeeklySchedule, Properties.Labels.VDanemTydennimRozvrhu },
            { NoAreaAccessType.DuringAdvancedSchedule, Properties.Labels.VDanemPokrocilemRozvrhu }
        };

        /// <summary>
        /// None is inserted last here, while the other maps that have a None entry put it first.
        /// Dictionary enumeration follows insertion order in practice but this is not guaranteed,
        /// so a list built from this map should be sorted explicitly when order matters.
        /// </summary>
        public static Dictionary<DeviceActivityMode, string> DeviceActivityModeNames { get; } = new Dictionary<DeviceActivityMode, string>()
        {
            { DeviceActivityMode.DeviceGroups, "Dle skupiny zařízení" },
            { DeviceActivityMode.CustomDefinition, "Vlastní definice" },
            { DeviceActivityMode.None, "Žádná aktivita, jen otevření dveří bez průchodu" }
        };

        /// <summary>
        /// FullChipReader covers all serial ports. The MIVEZO modes are each tied to one input kind.
        /// </summary>
        public static Dictionary<ChipReaderMode, string> ChipReaderModeNames { get; } = new Dictionary<ChipReaderMode, string>()
        {
            { ChipReaderMode.None, "Žádná čtečka" },
            { ChipReaderMode.FullChipReader, "Klasické čtečky (všechny sériové porty)" },
            { ChipReaderMode.MIVEZO_EM, "MIVEZO čtečka sériový port EM" },
            { ChipReaderMode.MIVEZO_Keys, "MIVEZO čtečka klávesnice" },
            { ChipReaderMode.DecimalKeyboard, "Klávesnice dekadická" },
            { ChipReaderMode.MIVEZO_Mifare, "MIVEZO čtečka sériový port Mifare" }
        };

        /// <summary>
        /// Three entries; DaysHours is labelled as the combination of the other two.
        /// </summary>
        public static Dictionary<ActivityLengthMode, string> ActivityLengthModeNames { get; } = new Dictionary<ActivityLengthMode, string>()
        {
            { ActivityLengthMode.Days, "Dny" },
            { ActivityLengthMode.Hours, "Hodiny" },
            { ActivityLengthMode.DaysHours, "Dny a hodiny" }
        };

        /// <summary>
        /// Twelve entries, all literals; the texts group the kinds by source, such as door, manual
        /// entry, software with desktop, mobile and web variants, terminal button and automatic.
        /// </summary>
        public static Dictionary<AuthType, string> AuthTypeNames { get; } = new Dictionary<AuthType, string>()
        {
            { AuthType.DoorReader_ChipReader, "Dveře - čtečka čipů" },
            { AuthType.ManualManual, "Ručně zadaný" },
            { AuthType.Software_SW, "SW" },
            { AuthType.Software_SWDesktop, "SW - desktopová aplikace" },
            { AuthType.Software_SWMobile, "SW - mobilní aplikace" },
            { AuthType.Software_SWWeb, "SW - webová aplikace" },
            { AuthType.TerminalButton_TerminalButton, "Terminálové tlačítko" },
            { AuthType.Automatic, "Automatický" },
            { AuthType.Pass_LegacyReader, "Průchod - Čtečka čipů (legacy)" },
            { AuthType.DoorButton_ButtonInApp, "Dveře - tlačítko v aplikaci" },
            { AuthType.BeginShift_Automatic, "Automatický na začátku směny" },
            {AuthType.InstructionForChange, "Předpis pro změnu oblasti/aktivity" }
        };

        /// <summary>
        /// Two entries, normal use or signalling only, as the texts state.
        /// </summary>
        public static Dictionary<KeyType, string> KeyTypeNames { get; } = new Dictionary<KeyType, string>()
        {
            { KeyType.Normal, "Normální" },
            { KeyType.SignalizationOnly, "Jen signalizace" }
        };

        /// <summary>
        /// Two button kinds: access, or opening a URL for the user.
        /// </summary>
        public static Dictionary<ButtonType, string> ButtonTypeNames { get; } = new Dictionary<ButtonType, string>()
        {
            { ButtonType.Access, "Přístup" },
            { ButtonType.OpenUrlForUser, "Otevřít URL pro uživatele" }
        };

        /// <summary>
        /// Two modes, all with authorization or only selected ones, as the texts state.
        /// </summary>
        public static Dictionary<AppDoorOpenMode, string> AppDoorOpenModeNames { get; } = new Dictionary<AppDoorOpenMode, string>()
        {
            { AppDoorOpenMode.AllWithAUthority, "Všechny s oprávněním"},
            { AppDoorOpenMode.OnlySelected, "Jen vybrané" }
        };
    }
}
