/*
 * Module registration attribute that places the Bakaláři integration screen under the add-ins tree
 * node with simple access.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;

namespace BakalariAddin
{
	class BakalariIntegrationManagementModuleInfo : ModuleInfoAttribute
	{
		public BakalariIntegrationManagementModuleInfo()
			: base("BakalariIntegrationManagement", TreePositions.Addiny, Labels.IntegraceSystemuBakalari, AccessLevelNames.Simple)
		{
		}
	}
}
