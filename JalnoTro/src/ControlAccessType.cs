/*
 * Two short values, 1 and 2; 0 has no name here.
 */
namespace JalnoTro {
    public enum ControlAccessType : short {
        Allowed = 1,
        inactive = 2,
    }
}
