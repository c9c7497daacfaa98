/*
 * Terminals list view: once the XAML is loaded it sets a TerminalsVM built on the inner main grid
 * as its data context.
 */
using JalnoTro;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Utils;

namespace Csbehere.Modules.Terminals
{
    [TerminalsModuleInfo]
    [ItemShower(typeof(terminal))]
    public partial class TerminalsV : UserControl
    {
        public TerminalsV()
        {
            InitializeComponent();
            this.DataContext = new TerminalsVM(maingridandstats.InnerGrid);
        }
    }
}
