/*
 * Holds the fields of one authentication record as plain settable properties and exposes them
 * through the IAuthentication interface.
 */
using System;

namespace ImportExportLib
{
  public class AuthDTO:IAuthentication
  {
    public string PersonID { get; set; }
    public int AuthenticationID { get; set; }
    public DateTime Time { get; set; }
    public bool IsEntry { get; set; }
    public string GatewayID { get; set; }
    public string PersonType { get; set; }
    public int? AuthentDeviceID { get; set; }
  }
}
