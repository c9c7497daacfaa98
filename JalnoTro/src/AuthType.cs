/*
 * Short values 1 to 14; every other member aliases one of them, and BeginShift_Automatic is the
 * only new value among the alias lines.
 */
namespace JalnoTro {    

    public enum AuthType : short {
        HW = 1,
        Manual = 2,
        SW_Unknown = 3,
        SW_Desktop = 4,
        SW_Mobile = 5,
        SW_WWW = 6,
        WebApp = SW_WWW,
        Terminal = 7,
        MidnightAuto = 8,
        WeirdOldHWWithoutKey = 9,
        HWBySW = 10,
        HWPrevious = 11,
        RelocationRule = 12,
        CONFIG = 13,
        /// <summary>
        /// opendoorclick, DoorButton_ButtonInApp and HWBySW are one value, 10, so parsing any of
        /// them yields the same number.
        /// </summary>
        opendoorclick = HWBySW,
        DoorReader_ChipReader = HW, ManualManual = Manual, Software_SW = SW_Unknown, Software_SWDesktop = SW_Desktop,
        Software_SWMobile = SW_Mobile, Software_SWWeb = SW_WWW, TerminalButton_TerminalButton = Terminal, Automatic = MidnightAuto,
        Pass_LegacyReader = WeirdOldHWWithoutKey, DoorButton_ButtonInApp = HWBySW, InstructionForChange = RelocationRule,
        BeginShift_Automatic = 14,
        PcAuth = SW_Desktop,
    }
}
