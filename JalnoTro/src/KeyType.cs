/*
 * Two values; SignalizationOnly is an alias of Signalling, 1.
 */
namespace JalnoTro {
    public enum KeyType : short {
        Normal = 0,
        Signalling = 1,
        SignalizationOnly = Signalling,
    }
}
