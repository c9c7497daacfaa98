/*
 * Names the byte-sized function codes, so a FUNC value can be compared or switched on by name and
 * cast to or from a byte.
 */
namespace MilaLio.Utils
{
    /// <summary>
    /// Function code of a controller UDP message.
    /// </summary>
    public enum FUNC : byte
    {
        HEART_BEAT = 0x30,
        WIEGAND26 = 0x31,
        RESULT_CODE = 0x33,
        CORRUPTED = 0x34,
        DOOR_STATE = 0x35,
        FAULT = 0x36,
        VISUAL = 0x37,
        FULLCHIP = 0x38,
        FULLCHIPWACT = 0x39,
        OPENDOOR = 0x80,
        GET_PUBEEPROM = 0x81,
        SET_PUBEEPROM = 0x82,
        TIME_SYNC = 0x85,
        GET_SDEEPROM = 0x86,
        DOOR_OPEN_INTERVALS = 0x87,
    }
}
