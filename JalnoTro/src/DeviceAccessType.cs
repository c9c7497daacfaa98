/*
 * Short values 0, 1, 2, 4 and 5 plus aliases; 3 is not defined, so Enum.IsDefined rejects it,
 * though a cast still accepts it.
 */
namespace JalnoTro {
    public enum DeviceAccessType : short {
        NoAccess = 0,
        Enter = 1,
        ShiftOnly = 2,
        SpecificWeekSchedule = 4,
        SpecificAdvancedSchedule = 5,
        // Names the admin client uses for the same values.
        Full = Enter,
        DuringShift = ShiftOnly,
        DuringWeeklySchedule = SpecificWeekSchedule,
        DuringAdvancedSchedule = SpecificAdvancedSchedule,
        Weekly = SpecificWeekSchedule,
        Advanced = SpecificAdvancedSchedule,
    }
}
