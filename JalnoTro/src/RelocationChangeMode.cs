/*
 * Stored as short from 1, so default zero names no member.
 */
namespace JalnoTro
{
    public enum RelocationChangeMode : short
    {
        DontChange=1,
        Change=2,
    }
}
