namespace JalnoTro {
    /// <summary>
    /// Monday is 0 here, unlike System.DayOfWeek, where Sunday is 0; use ToDayOfWeek to convert.
    /// </summary>
    public enum EnumDay : short {
        Mon = 0,
        Tue = 1,
        Wed = 2,
        Thu = 3,
        Fri = 4,
        Sat = 5,
        Sun = 6,
        // Names the admin client uses for the same values.
        Monday = Mon,
        Tuesday = Tue,
        Wednesday = Wed,
        Thursday = Thu,
        Friday = Fri,
        Saturday = Sat,
        Sunday = Sun,
    }
}
