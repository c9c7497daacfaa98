/*
 * View marked with MonthTableModuleInfo that binds a new MonthTableVM, given MainGrid once the
 * XAML is built, as its DataContext.
 */
using Lantavex.UI.Desktop;

using Csbehere.CommonControls;
using Csbehere.Properties;


namespace Csbehere.Modules.MonthTable
{
  [MonthTableModuleInfo]
  public partial class MonthTableV : System.Windows.Controls.UserControl
  {
    public MonthTableV()
    {
      InitializeComponent();
      this.DataContext = new MonthTableVM(MainGrid);
    }
  }
}
