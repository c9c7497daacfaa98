/*
 * Chooses decimal or hexadecimal display; Decimal is the default value.
 */
namespace Csbehere.Modules.Settings
{
    public enum KeyBinaryDisplayType { Decimal, Hexadecimal }
}
