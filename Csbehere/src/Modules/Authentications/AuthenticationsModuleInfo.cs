/*
 * Describes the authentications module to the desktop shell by passing its key, tree position,
 * label and allowed access levels to the base attribute constructor.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules.Authentications;
using Csbehere.Properties;

namespace Csbehere.Modules.Authentications
{
  class AuthenticationsModuleInfo : ModuleInfoAttribute
  {
    public AuthenticationsModuleInfo() : base("Authentications", TreePositions.Vyhodnoceni.Prehledy, Labels.Pruchody, AccessLevelNames.FullAndReadOnly)
    {
    }
  }
}
