namespace JalnoTro {
    /// <summary>
    /// Value 3 exists only here; DeviceAccessType and NoAreaAccessType skip it.
    /// </summary>
    public enum AreaAccessType : short {
        NoAccess = 0,
        Enter = 1,
        ShiftOnly = 2,
        MasterOnly = 3,
        SpecificWeekSchedule = 4,
        SpecificAdvancedSchedule = 5,
        Advanced = SpecificWeekSchedule,
        AdvancedSchedule = SpecificAdvancedSchedule
    }
}
