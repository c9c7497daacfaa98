/*
 * Declares a module attribute that registers the computer-settings control with a key, tree
 * position, label and access level. The control gets a new view model before its XAML loads, and
 * it warns the user when one reader option is checked.
 */
using Lantavex.UI.Desktop;
using CSBeHereEFPlus;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.ComputerSettings
{
    class ComputerSettingsModuleInfo : ModuleInfoAttribute
    {
        public ComputerSettingsModuleInfo() : base("ComputerSettings", TreePositions.BazovaData.Ostatni, Properties.Labels.NastaveniPocitace, AccessLevelNames.Simple)
        {
            
        }
    }

    [ComputerSettingsModuleInfo]
    /// <summary>
    /// Interaction logic for ComputerSettingsV.xaml
    /// </summary>
    public partial class ComputerSettingsV : UserControl
    {
        public ComputerSettingsV()
        {
            DataContext = new ComputerSettingsVM();
            InitializeComponent();
        }

        /// <summary>
        /// Shows the warning each time the box is checked: this reader should be used only with
        /// 4-byte Mifare chips.
        /// </summary>
        private void DekadickaKlavesnicovaMifare_Checked(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Používejte tuto čtečku jen se 4bajtovými Mifare čipy, ne s delšími! Docházelo by k chybám v párování čipů!");
        }
    }
}
