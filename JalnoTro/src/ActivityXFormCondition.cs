namespace JalnoTro {
    /// <summary>
    /// Stored as int, not short like most enums here.
    /// </summary>
    public enum ActivityXFormCondition : int {
        OverMidnightNoLeave = 1,
        WeekSchedule = 2,
        Holiday = 3,
        PRESENCEINSHIFT = WeekSchedule,
        PRESENCEINSERVICE = Holiday,
        OUTSIDEPLACE = OverMidnightNoLeave,
        // Names the admin client uses for the same values.
        OverMidnightNoEnd = OverMidnightNoLeave,
        Holidays = Holiday,
        WeeklySchedule = WeekSchedule,
    }
}
