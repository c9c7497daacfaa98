/*
 * Byte values 0 and 0xFF; any other byte has no name.
 */
namespace JalnoTro {    

    public enum DoorState : byte {

        Locked = 0,

        Unlocked = 0xFF,
    }
}
