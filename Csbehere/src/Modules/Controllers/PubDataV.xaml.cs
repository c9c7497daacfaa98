using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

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

        /// <summary>
        /// An address field whose text is no IP address (IPAddressValidationRule) flags its
        /// address in PubDataVM, so that Validate refuses; a valid text clears the flag.
        /// </summary>
        void IPValidationError(object sender, ValidationErrorEventArgs e)
        {
            var box = (TextBox)e.OriginalSource;
            var hasError = Validation.GetHasError(box);
            var vm = (PubDataVM)DataContext;
            switch (BindingOperations.GetBinding(box, TextBox.TextProperty).Path.Path)
            {
                case "myip": vm.ControllerIPHasError = hasError; break;
                case "serverip": vm.ServerIPHasError = hasError; break;
                case "dns": vm.DnsIPHasError = hasError; break;
                case "gateway": vm.GatewayIPHasError = hasError; break;
                case "subnet": vm.SubnetIPHasError = hasError; break;
            }
        }
    }
}
