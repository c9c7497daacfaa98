using System.Windows.Controls;

namespace Csbehere.Modules.Persons
{
    /// <summary>
    /// The e-mail addresses of the person edited in PersonV, which hands it a PersonMailsVM.
    /// </summary>
    public partial class PersonMailsV : UserControl
    {
        public PersonMailsV()
        {
            InitializeComponent();
        }
    }
}
