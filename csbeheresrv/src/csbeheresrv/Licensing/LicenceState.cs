/*
 * Licence states in which every value after Unknown is a distinct single bit.
 */
using System.ServiceModel;

namespace csbeheresrv.Licensing
{
    public enum LicenceState : int
    {
        Unknown = 0,
        Present = 1,
        Corrupted = 2,
        NeverActivated = 4,
        Expired = 8,
        Active = 16,
        NoConnection = 32,
        NotPresent = 64,
    }
}
