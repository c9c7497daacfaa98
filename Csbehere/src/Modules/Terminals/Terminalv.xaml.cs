/*
 * Code-behind for the single-terminal detail view that TerminalsVM names as its detail type; it
 * only loads its XAML.
 */
using JalnoTro;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Terminals
{
    /// <summary>
    /// Interakční logika pro Terminalv.xaml
    /// </summary>
    public partial class TerminalV : Lantavex.UI.Desktop.UserControlBase
    {
        public TerminalV()
        {
            InitializeComponent();
        }
    }
}
