/*
 * Desktop view for the ShiftEnumerator module. It loads its XAML, then sets a new
 * ShiftEnumeratorVM as its data context, so each view instance gets its own view model.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Csbehere.Properties;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.ShiftEnumerator
{
    [ShiftEnumeratorModuleInfo]
    public partial class ShiftEnumeratorV : UserControl
    {
        
        public ShiftEnumeratorV()
        {
            this.InitializeComponent();
            this.DataContext = new ShiftEnumeratorVM();
        }
    }
}
