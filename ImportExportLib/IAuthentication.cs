using System;

namespace ImportExportLib
{
    /// <summary>
    /// One passage as handed to an export: who (external number), when, which way and where.
    /// </summary>
    public interface IAuthentication
    {
        string PersonID { get; set; }
        int AuthenticationID { get; }
        DateTime Time { get; }
        bool IsEntry { get; }
        string GatewayID { get; }
        string PersonType { get; set; }
        int? AuthentDeviceID { get; }
    }
}
