/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace AlteRio
{
    public partial class ServiceList : UserControl
    {
        public ServiceList()
        {
            InitializeComponent();
        }
    }
}
