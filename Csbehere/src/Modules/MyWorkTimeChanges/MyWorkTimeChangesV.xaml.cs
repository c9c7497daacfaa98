/*
 * Builds the XAML view, then sets its data context to a new MyWorkTimeChangesVM that is handed
 * this view's maingrid.
 */
using Lantavex.UI.Desktop;
using CalteTo;
using System.Windows.Controls;

namespace Csbehere.Modules.MyWorkTimeChanges
{
    /// <summary>
    /// Interaction logic for MyWorkTimeChangesV.xaml
    /// </summary>
    public partial class MyWorkTimeChangesV : UserModule
    {
        public MyWorkTimeChangesV()
        {
            InitializeComponent();
            this.DataContext = new MyWorkTimeChangesVM(maingrid);
        }
    }
}
