/*
 * View marked with HolidayImportModuleInfo; it loads its XAML and gives each new instance its own
 * fresh HolidayImportVM as data context.
 */
using System.Windows;
using System.Windows.Controls;
using CSBeHereStravne;


namespace Skola.HolidayImport
{
    /// <summary>
    /// Interaction logic for HolidayImport.xaml
    /// </summary>
    [HolidayImportModuleInfo]
    public partial class HolidayImportV : UserControl
    {
        public HolidayImportV()
        {
            InitializeComponent();
            DataContext = new HolidayImportVM();
        }
    }
}
