/*
 * Same values as DeviceAccessType, 0, 1, 2, 4 and 5 with aliases; 3 has no name, and Advanced is 5
 * here.
 */
namespace JalnoTro {
    public enum NoAreaAccessType : short {
        NoAccess = 0,
        Enter = 1,
        ShiftOnly = 2,
        SpecificWeekSchedule = 4,
        SpecificAdvancedSchedule = 5,
        // Names the admin client uses for the same values.
        None = NoAccess,
        Full = Enter,
        DuringShift = ShiftOnly,
        DuringWeeklySchedule = SpecificWeekSchedule,
        DuringAdvancedSchedule = SpecificAdvancedSchedule,
        Weekly = SpecificWeekSchedule,
        Advanced = SpecificAdvancedSchedule,
    }
}
