/*
 * Code-behind for the relocation rules list. Its attributes register it as the module and as the
 * shower for relocationrule items.
 */
using Lantavex.UI.Generic;
using JalnoTro;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using Z.EntityFramework.Plus;
using Lantavex.UI.Desktop;
using System.Windows.Controls.Primitives;
using Csbehere.Utils;
using Csbehere.Properties;

namespace Csbehere.Modules.RelocationRules
{
    /// <summary>
    /// Interaction logic for RelocationRulesV.xaml
    /// </summary>
    [RelocationRulesModuleInfo]
    [ItemShower(typeof(relocationrule))]
    public partial class RelocationRulesV : UserControl
    {
        public RelocationRulesV()
        {
            InitializeComponent();
            // Created after InitializeComponent, because maingrid is assigned there and would
            // otherwise be null.
            DataContext = new RelocationRulesVM(maingrid);
        }

    }
}
