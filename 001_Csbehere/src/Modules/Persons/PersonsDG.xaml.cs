using System.Windows.Controls;

namespace Csbehere.Modules.Persons
{
    /// <summary>
    /// The persons grid with its statistics line; PersonsV hands DGAndStats.InnerGrid to its VM.
    /// </summary>
    public partial class PersonsDG : UserControl
    {
        public PersonsDG()
        {
            InitializeComponent();
        }
    }
}
