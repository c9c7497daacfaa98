/*
 * Registers the districts module under base data with its label and simple access level.
 */
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using Csbehere.Properties;

namespace Skola.Districts
{
	class DistrictsModuleInfo : ModuleInfoAttribute
	{
		public DistrictsModuleInfo() : base("Districts", TreePositions.BazovaData.Ostatni, Labels.Okresy, AccessLevelNames.Simple, null)
		{

		}
	}
}
