namespace JalnoTro {
    /// <summary>
    /// Stored as short; 0 is reserved.
    /// </summary>
    public enum AccessControlLevel : short {
        Reserved = 0,
        NoControl = 1,
        Area = 2,
        Device = 3,
        // Names the admin client uses for the same values.
        None = NoControl,
        OpenForWholeDay = NoControl,
        ReadersOnly = Area,
        DevicesAllowed = Device,
    }
}
