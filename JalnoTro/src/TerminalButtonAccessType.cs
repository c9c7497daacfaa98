/*
 * Access kinds for terminal buttons; values skip 3, and every name after SpecificAdvancedSchedule
 * aliases an earlier value.
 */
namespace JalnoTro
{
    public enum TerminalButtonAccessType : short
    {
        /// <summary>
        /// NoAccess is 0, the default.
        /// </summary>
        NoAccess=0,
        Enter=1,
        ShiftOnly=2,
        SpecificWeekSchedule=4,
        SpecificAdvancedSchedule=5,
        // Names the admin client uses for the same values.
        Full = Enter,
        DuringShift = ShiftOnly,
        DuringWeeklySchedule = SpecificWeekSchedule,
        DuringAdvancedSchedule = SpecificAdvancedSchedule,
        Weekly = SpecificWeekSchedule,
        Advanced = SpecificAdvancedSchedule,
    }
}
