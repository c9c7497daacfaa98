/*
 * Short-backed modes 1 to 3; all remaining members are aliases sharing those values.
 */
namespace JalnoTro {    

    public enum ActivityLengthMode : short {
        Days = 1,
        Hours = 2,
        DaysAndHours = 3,
        DAY = Days,
        HOUR = Hours,
        _BOTH = DaysAndHours,
        DaysHours = DaysAndHours,
    }
}
