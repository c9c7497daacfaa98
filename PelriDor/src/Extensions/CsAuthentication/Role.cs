/*
 * Role values for the authentication code; only Everyone, set to 1.
 */
namespace PelriDor.Extensions.CsAuthentication
{
    public enum Role
    {
        Everyone = 1
    }
}
