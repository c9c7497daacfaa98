namespace JalnoTro
{
    /// <summary>
    /// The value three is unused, so casting three gives no named member.
    /// </summary>
    public enum TerminalButtonAccessType : short
    {
        NoAccess=0,
        Enter=1,
        ShiftOnly=2,
        SpecificWeekSchedule=4,
        SpecificAdvancedSchedule=5,
    }
}
