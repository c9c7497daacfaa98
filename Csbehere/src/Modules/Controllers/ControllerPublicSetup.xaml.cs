/*
 * Dialog window for a controller's public setup, owned by the main window. OK closes it with a
 * true result only when the bound Data passes Validate. SimulateAuthenticationCommand opens a
 * fresh database context and takes the first person key that has a viscode. It sends that key
 * through the IdentifyNewController held in inc, so inc must be set before the command runs.
 */
using System.Windows;
using System.Windows.Controls;
using JalnoTro;
using Lantavex.UI.Generic;
using System.Linq;
using Csbehere.Main;

namespace Csbehere.Modules.Controllers
{

    /// <summary>
    /// Interaction logic for ControllerPublicSetup.xaml
    /// </summary>
    public partial class ControllerPublicSetup : Window
    {
        public PubDataVM Data { get; set; }
        public IdentifyNewController inc { get; set; }
        public ControllerPublicSetup()
        {
            this.Owner = MainWindow.Instance;
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // A failed validation leaves DialogResult unset, so the window stays open for
            // correction.
            if (Data.Validate())
                DialogResult = true;
        }

        public RelayCommand SimulateAuthenticationCommand
        {
            get
            {
                // The getter builds a new command on every read instead of caching one.
                return new RelayCommand(async () => {
                    using (CsbehereDbContext dbctx = new CsbehereDbContext())
                    {
                        var pk = dbctx.personkeys.Where(
                            a => a.viscode != null
                        ).FirstOrDefault();
                        if (pk != null)
                        {
                            // The payload is the byte 0x02 followed by the viscode bytes in
                            // reverse order.
                            await this.inc.SendUDP(55, new byte[] { 0x02 }.Concat(pk.viscode.Reverse()));
                        }
                        else
                        {
                            MessageBox.Show("nenalezen zadny cip s kodem mivezo");

                        }
                    }
                });
            }
        }
    }
}
