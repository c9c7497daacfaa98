/*
 * User control whose content is a DataGrid; InnerGrid casts Content to it, so any other content
 * makes the cast throw.
 */
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    public partial class DataGridAndStats : UserControl
    {
        public DataGridAndStats()
        {
            InitializeComponent();            
        }

        public DataGrid InnerGrid {
            get { return (DataGrid)Content; }            
        }

    }
}
