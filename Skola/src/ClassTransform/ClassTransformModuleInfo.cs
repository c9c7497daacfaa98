/*
 * Registers the class-transform module with its tree position, label and simple access level
 * through a module attribute.
 */
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using Csbehere.Properties;

namespace Skola.ClassTransform
{
	class ClassTransformModuleInfo : ModuleInfoAttribute
	{
		public ClassTransformModuleInfo() : base("ClassTransform", TreePositions.Addiny, Labels.TransformaceTrid, AccessLevelNames.Simple, null)
		{

		}
	}
}
