/*
 * Stored as short from 1; zero, the default, names no member.
 */
namespace JalnoTro
{
    public enum RelocationSourceMode : short
    {
        All=1,
        Selected=2,
    }
}
