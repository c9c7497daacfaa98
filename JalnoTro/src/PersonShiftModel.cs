/*
 * Short values 0 to 4; Reserved 0 is also the default.
 */
namespace JalnoTro {    

    public enum PersonShiftModel : short {
        Reserved = 0,
        None = 1,
        Team = 2,
        Simple = 3,
        Advanced = 4,
    }
}
