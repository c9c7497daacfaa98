/*
 * Holds the session key name OnlyEmployedEmployees as a shared constant.
 */
using PelriDor.Extensions.CsAuthentication;

namespace PelriDor.Extensions
{
    public static class Sessions
    {
        public const string OnlyEmployedEmployees = "OnlyEmployedEmployees";
    }
}
