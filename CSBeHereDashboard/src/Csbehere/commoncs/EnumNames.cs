/*
 * Maps enum values from the imported namespaces to Czech display text, with one static dictionary
 * per enum type. Most dictionaries are filled by collection initializers; six start empty and get
 * their entries in the static constructor, which runs after every static field initializer, so
 * each dictionary already exists when Add is called. Texts come either from
 * Csbehere.Properties.Labels properties or from string literals, and all are copied into the
 * dictionaries once, when the type initializes. Looking up a value that has no entry through the
 * indexer throws KeyNotFoundException, while TryGetValue returns false.
 */
using JalnoTro;
using MilaLio.Const;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.commoncs
{
    /// <summary>
    ///  Naming list for enums in satelites.
    ///  Names reflect czech language to preserve text compatibility.
    /// </summary>
    public static class EnumNames {

        /// <summary>
        /// Starts empty; the static constructor adds nineteen entries. As a public non-readonly
        /// field it can be reassigned from outside, unlike the get-only properties further down.
        /// </summary>
        public static Dictionary<PresenceMode, string> PresenceModeNames = new Dictionary<PresenceMode, string>();
        /// <summary>
        /// Starts empty; the static constructor adds four device technologies.
        /// </summary>
        public static Dictionary<DeviceTechId, string> DeviceTechIdNames = new Dictionary<DeviceTechId, string>();
        /// <summary>
        /// Wiegand is the only literal text here; the other four entries take their text from
        /// Labels at type initialization.
        /// </summary>
        public static Dictionary<KeyTechId, string> KeyTechIdNames = new Dictionary<KeyTechId, string>() {
            {    KeyTechId.CipRFID,               Csbehere.Properties.Labels.CipRFID_Neznamy},
            {    KeyTechId.CipEM,                 Csbehere.Properties.Labels.CipEM},
            {    KeyTechId.CipWiegand,            "Wiegand"},
            {    KeyTechId.CipMifare,             Csbehere.Properties.Labels.CipMifare},
            {    KeyTechId.CipMIVEZO,                 Csbehere.Properties.Labels.CipMIVEZO_Neznamy}
        };
        /// <summary>
        /// Shares its five texts with DeviceAccessTypeNames, TerminalButtonAccessTypeNames and
        /// NoAreaAccessTypeNames, and alone adds WrKindLimited. Changing one of those Labels texts
        /// therefore changes all four dictionaries.
        /// </summary>
        public static Dictionary<AreaAccessType, string> AccessTypeNames = new Dictionary<AreaAccessType, string>() {
            {   AreaAccessType.None,    Csbehere.Properties.Labels.ZadnyPristup},
            {   AreaAccessType.All,     Csbehere.Properties.Labels.PlnyPrisstup},
            {   AreaAccessType.WorkTime, Csbehere.Properties.Labels.JenVeSmene },
            {   AreaAccessType.WrKindLimited, Csbehere.Properties.Labels.JenVPritomnostiClenaRole },
            {   AreaAccessType.WorkTimeWeekly, Csbehere.Properties.Labels.VDanemTydennimRozvrhu },
            {   AreaAccessType.WorkTimeAdvanced, Csbehere.Properties.Labels.VDanemPokrocilemRozvrhu },
       };
        /// <summary>
        /// This field and the three below start empty and are filled by the static constructor. Add
        /// throws on a duplicate key, and such a throw would fail type initialization for the whole
        /// class.
        /// </summary>
        public static Dictionary<RoundingUnit, string> RoundingUnitNames = new Dictionary<RoundingUnit, string>();
        public static Dictionary<DayFraction, string> DayFractionNames = new Dictionary<DayFraction, string>();
        public static Dictionary<DayPart, string> DayPartNames = new Dictionary<DayPart, string>();
        public static Dictionary<ReportingType, string> ReportingTypeNames = new Dictionary<ReportingType, string>();
        /// <summary>
        /// None maps to an empty string, so a lookup for None succeeds and shows blank text instead
        /// of throwing. Being a get-only property, the dictionary itself cannot be replaced, but
        /// its entries can still be added or changed.
        /// </summary>
        public static Dictionary<WorkTimeChangeType, string> WorkTimeChangeTypeNames { get; } = new Dictionary<WorkTimeChangeType, string>() {
            { WorkTimeChangeType.None, "" },
            { WorkTimeChangeType.Created, Csbehere.Properties.Labels.VytvorenaPrezence },
            { WorkTimeChangeType.Modified, Csbehere.Properties.Labels.ZmenaPrezence },
            { WorkTimeChangeType.Deleted, Csbehere.Properties.Labels.SmazanaPrezence },
            { WorkTimeChangeType.PassageDeleted, Csbehere.Properties.Labels.SmazanyPruchod },
        };

        /// <summary>
        /// Only three conditions have text, all literals; a lookup for any other
        /// ActivityXFormCondition value needs TryGetValue to avoid an exception.
        /// </summary>
        public static Dictionary<ActivityXFormCondition, string> ActivityXFormConditionNames = new Dictionary<ActivityXFormCondition, string> {
            { ActivityXFormCondition.OverMidnightWoCheckOut, "Přes půlnoc, bez odchodu" },
            { ActivityXFormCondition.Holiday, "Ve svátek" },
            { ActivityXFormCondition.WorkTimeModel, "Ve vybraném týdenním rozvrhu" },
        };

        public static Dictionary<AccessControlLevel, string> AccessControlLevelNames { get; } = new Dictionary<AccessControlLevel, string>() {
            { AccessControlLevel.Disabled, Csbehere.Properties.Labels.NeridiProstredi},
            { AccessControlLevel.Area, Csbehere.Properties.Labels.DleOblasti},
            { AccessControlLevel.Device, Csbehere.Properties.Labels.DleZarizeni},
        };

        /// <summary>
        /// Same keys and texts as AccessTypeNames without WrKindLimited, but keyed by a different
        /// enum, so each access enum needs its own dictionary even when the wording matches.
        /// </summary>
        public static Dictionary<DeviceAccessType, string> DeviceAccessTypeNames { get; } = new Dictionary<DeviceAccessType, string>() {
            {   DeviceAccessType.None,    Csbehere.Properties.Labels.ZadnyPristup},
            {   DeviceAccessType.All,     Csbehere.Properties.Labels.PlnyPrisstup},
            {   DeviceAccessType.WorkTime, Csbehere.Properties.Labels.JenVeSmene },
            {   DeviceAccessType.WorkTimeWeekly, Csbehere.Properties.Labels.VDanemTydennimRozvrhu },
            {   DeviceAccessType.WorkTimeAdvanced, Csbehere.Properties.Labels.VDanemPokrocilemRozvrhu },
        };

        /// <summary>
        /// Mirrors DeviceAccessTypeNames entry for entry, keyed by TerminalButtonAccessType.
        /// </summary>
        public static Dictionary<TerminalButtonAccessType, string> TerminalButtonAccessTypeNames { get; } = new Dictionary<TerminalButtonAccessType, string>()
        {
            {   TerminalButtonAccessType.None,    Csbehere.Properties.Labels.ZadnyPristup},
            {   TerminalButtonAccessType.All,     Csbehere.Properties.Labels.PlnyPrisstup},
            {   TerminalButtonAccessType.WorkTime, Csbehere.Properties.Labels.JenVeSmene },
            {   TerminalButtonAccessType.WorkTimeWeekly, Csbehere.Properties.Labels.VDanemTydennimRozvrhu },
            {   TerminalButtonAccessType.WorkTimeAdvanced, Csbehere.Properties.Labels.VDanemPokrocilemRozvrhu },
        };

        public static Dictionary<SubItemAccessType, string> SubItemAccessTypeNames { get; } = new Dictionary<SubItemAccessType, string>() {
            { SubItemAccessType.All, Csbehere.Properties.Labels.Vse},
            { SubItemAccessType.Selected, Csbehere.Properties.Labels.JenVybrane},
        };

        /// <summary>
        /// Mirrors DeviceAccessTypeNames entry for entry, keyed by NoAreaAccessType.
        /// </summary>
        public static Dictionary<NoAreaAccessType, string> NoAreaAccessTypeNames { get; } = new Dictionary<NoAreaAccessType, string>() {
            {   NoAreaAccessType.None,    Csbehere.Properties.Labels.ZadnyPristup},
            {   NoAreaAccessType.All,     Csbehere.Properties.Labels.PlnyPrisstup},
            {   NoAreaAccessType.WorkTime, Csbehere.Properties.Labels.JenVeSmene },
            {   NoAreaAccessType.WorkTimeWeekly, Csbehere.Properties.Labels.VDanemTydennimRozvrhu },
            {   NoAreaAccessType.WorkTimeAdvanced, Csbehere.Properties.Labels.VDanemPokrocilemRozvrhu },
        };

        /// <summary>
        /// Texts are literals, so changing them means editing this file rather than Labels.
        /// </summary>
        public static Dictionary<DeviceActivityMode, string> DeviceActivityModeNames { get; } = new Dictionary<DeviceActivityMode, string>() {
            { DeviceActivityMode.AccordingToDevGroup, "Dle skupiny zařízení" },
            { DeviceActivityMode.CustomDefinition, "Vlastní definice" },
            { DeviceActivityMode.NoActivityDoorOpeningOnly, "Žádná aktivita, jen otevření dveří bez průchodu" },
        };

        /// <summary>
        /// Six reader modes, three of them MIVEZO variants separated by port type or keyboard
        /// input; all texts are literals.
        /// </summary>
        public static Dictionary<ChipReaderMode, string> ChipReaderModeNames { get; } = new Dictionary<ChipReaderMode, string>() {
            { ChipReaderMode.NoReader, "Žádná čtečka" },
            { ChipReaderMode.NormalReader, "Klasické čtečky (všechny sériové porty)" },
            { ChipReaderMode.MivezoReaderEM, "MIVEZO čtečka sériový port EM" },
            { ChipReaderMode.MivezoReaderKeyboard, "MIVEZO čtečka klávesnice" },
            { ChipReaderMode.KeyboardReader, "Klávesnice dekadická" },
            { ChipReaderMode.MivezoReaderMifare, "MIVEZO čtečka sériový port Mifare" },
        };

        public static Dictionary<ActivityLengthMode, string> ActivityLengthModeNames { get; } = new Dictionary<ActivityLengthMode, string>() {
            { ActivityLengthMode.Days, "Dny" },
            { ActivityLengthMode.Hours, "Hodiny" },
            { ActivityLengthMode.Both, "Dny a hodiny" },
        };

        /// <summary>
        /// Twelve entries, all literals. An AuthType value without a line here has no text and
        /// behaves as described for missing keys.
        /// </summary>
        public static Dictionary<AuthType, string> AuthTypeNames { get; } = new Dictionary<AuthType, string>() {
            { AuthType.DoorChipReader, "Dveře - čtečka čipů" },
            { AuthType.ManuallyTyped, "Ručně zadaný" },
            { AuthType.Software, "SW" },
            { AuthType.SoftwareDesktop, "SW - desktopová aplikace" },
            { AuthType.SoftwareMobile, "SW - mobilní aplikace" },
            { AuthType.SoftwareWeb, "SW - webová aplikace" },
            { AuthType.TerminalButton, "Terminálové tlačítko" },
            { AuthType.Automatic, "Automatický" },
            { AuthType.PassageChipReader, "Průchod - Čtečka čipů (legacy)" },
            { AuthType.DoorButtonInApp, "Dveře - tlačítko v aplikaci" },
            { AuthType.AutomaticShiftStart, "Automatický na začátku směny" },
            { AuthType.AccessPredpisan, "Předpis pro změnu oblasti/aktivity" },
        };

        /// <summary>
        /// Two key types, literal texts.
        /// </summary>
        public static Dictionary<KeyType, string> KeyTypeNames { get; } = new Dictionary<KeyType, string>() {
            { KeyType.Normal, "Normální" },
            { KeyType.Ind, "Jen signalizace" },
        };

        public static Dictionary<ButtonType, string> ButtonTypeNames { get; } = new Dictionary<ButtonType, string>() {
            { ButtonType.Access, "Přístup" },
            { ButtonType.OpenURL, "Otevřít URL pro uživatele" },
        };

        /// <summary>
        /// Two door-open modes, literal texts.
        /// </summary>
        public static Dictionary<AppDoorOpenMode, string> AppDoorOpenModeNames { get; } = new Dictionary<AppDoorOpenMode, string>() {
            { AppDoorOpenMode.All, "Všechny s oprávněním" },
            { AppDoorOpenMode.Selected, "Jen vybrané" },
        };

        /// <summary>
        /// Runs once, before the first use of EnumNames and after all field initializers above. An
        /// exception thrown here makes every later access to the class throw
        /// TypeInitializationException.
        /// </summary>
        static EnumNames() {
            // Only this first presence mode reads its text from Labels; the remaining eighteen are
            // literals.
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime, Csbehere.Properties.Labels.PresenceMode_Working);
            // Entries come in pairs whose keys differ only in the final _R or _NoR suffix, and
            // whose texts differ only in their last clause.
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_R, "Nezapočítávaná, nevykazovaná, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_NoR, "Nezapočítávaná, nevykazovaná, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_NoR_DU_R, "Započítávaná, vykazovaná jen použitá, včetně dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_NoR_DU_NoR, "Započítávaná, vykazovaná jen použitá, včetně dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_NoR_NoD_R, "Započítávaná, vykazovaná jen použitá, bez dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_NoR_NoD_NoR, "Započítávaná, vykazovaná jen použitá, bez dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_R_DU_R, "Započítávaná, vykazovaná vždy, včetně dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_R_DU_NoR, "Započítávaná, vykazovaná vždy, včetně dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_R_NoD_R, "Započítávaná, vykazovaná vždy, bez dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_P_R_NoD_NoR, "Započítávaná, vykazovaná vždy, bez dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_R_DU_R, "Evidovaná, vykazovaná jen použitá, včetně dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_R_DU_NoR, "Evidovaná, vykazovaná jen použitá, včetně dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_R_NoD_R, "Evidovaná, vykazovaná jen použitá, bez dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_R_NoD_NoR, "Evidovaná, vykazovaná jen použitá, bez dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_DU_R, "Evidovaná, vykazovaná vždy, včetně dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_DU_NoR, "Evidovaná, vykazovaná vždy, včetně dnů, bez zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_NoD_R, "Evidovaná, vykazovaná vždy, bez dnů, std. zaokrouhlování prac. doby");
            EnumNames.PresenceModeNames.Add(PresenceMode.WorkTime_NoP_NoR_NoD_NoR, "Evidovaná, vykazovaná vždy, bez dnů, bez zaokrouhlování prac. doby");
            // Four device technologies, all with literal texts.
            EnumNames.DeviceTechIdNames.Add(DeviceTechId.Cutter, "CUTTER 125kHz");
            EnumNames.DeviceTechIdNames.Add(DeviceTechId.Software, "Softwarový přístup");
            EnumNames.DeviceTechIdNames.Add(DeviceTechId.Elvis, "ELVIs");
            EnumNames.DeviceTechIdNames.Add(DeviceTechId.Lantavex, "LANTAVEX");
            // Six rounding steps, from rounding off to one hour.
            EnumNames.RoundingUnitNames.Add(RoundingUnit.RoundingOff, "Bez zaokrouhlení");
            EnumNames.RoundingUnitNames.Add(RoundingUnit.OneMinute, "1 minuta");
            EnumNames.RoundingUnitNames.Add(RoundingUnit.FiveMinutes, "5 minut");
            EnumNames.RoundingUnitNames.Add(RoundingUnit.FifteenMinutes, "15 minut");
            EnumNames.RoundingUnitNames.Add(RoundingUnit.ThirthyMinutes, "30 minut");
            EnumNames.RoundingUnitNames.Add(RoundingUnit.OneHour, "1 hodina");
            // DayFraction has a whole-day entry in addition to the two halves that DayPart also
            // has.
            EnumNames.DayFractionNames.Add(DayFraction.FirstHalf, "První polovina");
            EnumNames.DayFractionNames.Add(DayFraction.SecondHalf, "Druhá polovina");
            EnumNames.DayFractionNames.Add(DayFraction.Whole, "Celý den");
            // The namespace-qualified name binds DayPart to MilaLio.Const; the texts repeat those
            // of DayFraction's two halves.
            EnumNames.DayPartNames.Add(MilaLio.Const.DayPart.FirstHalf, "První polovina");
            EnumNames.DayPartNames.Add(MilaLio.Const.DayPart.SecondHalf, "Druhá polovina");
            // Five reporting types; the last two carry amount-only texts, one based on hours and
            // one fixed.
            EnumNames.ReportingTypeNames.Add(ReportingType.None, "Žádné");
            EnumNames.ReportingTypeNames.Add(ReportingType.Days, "Dny");
            EnumNames.ReportingTypeNames.Add(ReportingType.Hours, "Hodiny");
            EnumNames.ReportingTypeNames.Add(ReportingType.AmountForHours, "Jen částka (dle hodin)");
            EnumNames.ReportingTypeNames.Add(ReportingType.AmountForPresence, "Jen částka (fixní)");
        }
    }
}
