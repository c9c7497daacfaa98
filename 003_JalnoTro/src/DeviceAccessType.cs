namespace JalnoTro {
    /// <summary>
    /// Shares numbers with AreaAccessType and leaves 3 unused so the same values line up across
    /// both.
    /// </summary>
    public enum DeviceAccessType : short {
        NoAccess = 0,
        Enter = 1,
        ShiftOnly = 2,
        SpecificWeekSchedule = 4,
        SpecificAdvancedSchedule = 5,
    }
}
