using Lantavex.UI.Desktop;
using System.Windows.Controls;

namespace Csbehere.Modules.Teams
{
    /// <summary>
    /// Interaction logic for TeamV.xaml
    /// </summary>
    public partial class TeamV : UserControlBase
    {
        /// <summary>
        /// The view defines no logic of its own; its behaviour comes from UserControlBase.
        /// </summary>
        public TeamV()
        {
            InitializeComponent();
        }
    }
}
