/*
 * Byte-backed levels Info 0, Warning 1 and Error 2, with no aliases.
 */
namespace JalnoTro {    

    public enum ArduinoSeverityLevel : byte {
        Info = 0,
        Warning = 1,
        Error = 2
    }
}
