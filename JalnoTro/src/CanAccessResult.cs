/*
 * Three values 0 to 2; OK and ACCESS_GRANTED both equal Allowed.
 */
namespace JalnoTro {
    public enum CanAccessResult : short {
        Denied = 0,
        Allowed = 1,
        Signal = 2,
        OK = Allowed,
        ACCESS_GRANTED = Allowed,
        SignalPermission = Signal,
    }
}
