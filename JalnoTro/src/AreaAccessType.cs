/*
 * Six short values, 0 to 5, plus aliases; compare by value, since ToString may return any alias.
 */
namespace JalnoTro {
    public enum AreaAccessType : short {
        NoAccess = 0,
        Enter = 1,
        ShiftOnly = 2,
        MasterOnly = 3,
        SpecificWeekSchedule = 4,
        SpecificAdvancedSchedule = 5,
        /// <summary>
        /// Advanced is 4 here but 5 in DeviceAccessType and NoAreaAccessType.
        /// </summary>
        Advanced = SpecificWeekSchedule,
        AdvancedSchedule = SpecificAdvancedSchedule,
        // Names the admin client uses for the same values.
        None = NoAccess,
        Full = Enter,
        DuringShift = ShiftOnly,
        DuringPresenceByRole = MasterOnly,
        DuringWeeklySchedule = SpecificWeekSchedule,
        DuringAdvancedSchedule = SpecificAdvancedSchedule,
        Weekly = SpecificWeekSchedule,
    }
}
