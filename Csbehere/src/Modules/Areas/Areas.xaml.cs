/*
 * Declares the Areas module and its view. The attribute subclass passes a fixed module name, tree
 * position, label and access-level set to its base constructor. The view carries that attribute
 * plus an item-shower for the area type, and builds its view model from the named grid.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using Csbehere.commoncs;
using Csbehere.Properties;
using Csbehere.Utils;
using SharpVectors.Converters;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Areas
{
    /// <summary>
    /// Registers the Areas module in the tree with full and read-only access levels.
    /// </summary>
    class AreasModuleInfo : ModuleInfoAttribute
    {
        public AreasModuleInfo() : base("Areas", TreePositions.BazovaData.Prostredi, Labels.Oblasti, AccessLevelNames.FullAndReadOnly)
        {}
    }

    [AreasModuleInfo]
    [ItemShower(typeof(area))]
    public partial class AreasV : UserControl
    {
        public AreasV()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because maingrid is still null until the XAML
            // has loaded.
            DataContext = new AreasVM(this.maingrid);
        }
    }
}
