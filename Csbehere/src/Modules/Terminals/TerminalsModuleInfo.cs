/*
 * Registers the terminals module with its key, tree position, label and the access levels it
 * supports.
 */
using JalnoTro;
using Csbehere.CommonControls;

namespace Csbehere.Modules.Terminals
{
    class TerminalsModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public TerminalsModuleInfo()
            : base("Terminals", TreePositions.BazovaData.Prostredi, Csbehere.Properties.Labels.Terminaly, AccessLevelNames.FullAndReadOnly)
        { }
    }
}
