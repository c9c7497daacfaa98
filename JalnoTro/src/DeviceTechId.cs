/*
 * Values 1 to 6 plus uppercase aliases; RFID125 and LANTAVEX both equal Lantavex, 4.
 */
namespace JalnoTro {
    public enum DeviceTechId : short {
        Cutter125kHz = 1,
        SW = 2,
        ELVIs = 3,
        Lantavex = 4,
        CUTTER = Cutter125kHz,
        ELVIS = ELVIs,
        LANTAVEX = Lantavex,
        RFID125 = Lantavex,
        Unknown = 5,
        SOFTWARE = SW,
        Integrated = 6,
    }
}
