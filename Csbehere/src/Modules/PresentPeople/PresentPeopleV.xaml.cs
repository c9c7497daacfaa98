/*
 * Registers the present-people module under TreePositions.Vyhodnoceni.Prehledy and builds its
 * view, whose view model receives the people grid control.
 */
using JalnoTro;
using CSBeHereEFPlus;
using System.Windows;
using System.Windows.Controls;
using Lantavex.UI.Desktop;
using System.Data.SqlClient;

namespace Csbehere.Modules.PresentPeople
{
    class PresentPeopleModuleInfo : ModuleInfoAttribute
    {
        public PresentPeopleModuleInfo() : base("PresentPeople", TreePositions.Vyhodnoceni.Prehledy, Properties.Labels.PritomneOsoby, AccessLevelNames.Simple)
        {
            
        }
    }

    [PresentPeopleModuleInfo]
    /// <summary>
    /// Interaction logic for PresentPeopleV.xaml
    /// </summary>
    public partial class PresentPeopleV : UserModule
    {
        public PresentPeopleV()
        {
            InitializeComponent();            
            // Created after InitializeComponent, because DGPeople is assigned only once the XAML
            // has loaded.
            DataContext = new PresentPeopleVM(DGPeople);
        }
    }
}
