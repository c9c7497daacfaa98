/*
 * SD card states stored in one byte. InvalidState and AnyState share the value 12 and compare
 * equal.
 */
namespace csbeheresrv
{
    public enum ArduinoSdState : byte
    {
        Unknown = 0,
        Failed = 4,
        Initialized = 8,
        InvalidState = 12,
        AnyState = 12,
    }
}
