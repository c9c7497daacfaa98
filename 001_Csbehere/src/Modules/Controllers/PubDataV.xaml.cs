using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Interakční logika pro PubDataV.xaml
    /// </summary>
    public partial class PubDataV : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML layout and holds no logic.
        /// </summary>
        public PubDataV()
        {
            InitializeComponent();
        }
    }
}
