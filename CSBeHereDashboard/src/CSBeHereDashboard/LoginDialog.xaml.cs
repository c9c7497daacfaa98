/*
 * Collects a nick and password, optionally prefilled from saved user settings, and on OK connects
 * to the server, resolves the logged-in person, stores or clears the saved credentials, checks the
 * license and replaces itself with the main window. The credentials go to the shared server
 * connection singleton before the database context is set up, so that setup runs with them. A
 * MessageException during setup only shows its message and leaves the dialog open for another try,
 * while a missing or expired license throws instead.
 */
using System;
using System.Linq;
using System.Windows;
using Lantavex.UI.Generic;
using CalteTo;
using JalnoTro;
using Csbehere.Utils;

namespace CSBeHereDashboard
{

    public partial class LoginDialog : Window {
        public LoginDialog() {
            InitializeComponent();

            // upgrade validity flag from older program versions
            if(!Properties.Settings.Default.settingsvalid)
                Properties.Settings.Default.Upgrade();

            if (Properties.Settings.Default.usersaved) {
                LoginTextBox.Text = Properties.Settings.Default.username;
                // An empty stored password is not decrypted, so the password box stays blank.
                if(Properties.Settings.Default.encryptedpassword!="")
                    PasswordTextBox.Password = PasswordUtils.ToInsecureString(PasswordUtils.DecryptString(Properties.Settings.Default.encryptedpassword));
                SaveSettings.IsChecked = true;
            }
            else
                SaveSettings.IsChecked = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            AppBusyManager.SetBusyState();

            CSBehereSrvConnection.Instance.SetUserAndPassword(LoginTextBox.Text, PasswordTextBox.Password);
            try {
                // The callback given here shuts the application down by queuing Shutdown on the
                // dispatcher with BeginInvoke rather than calling it directly.
                CalteTo.CalteTo.SetupDbContext(CSBehereSrvConnection.Instance, () =>
                    {
                        System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)System.Windows.Application.Current.Shutdown);
                    });
            }
            catch (MessageException ex) {
                MessageBox.Show(ex.Message);
                return;
            }

            using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                // An empty nick leaves LoggedPerson null; otherwise exactly one person must have
                // that nick, or Single throws.
                App.LoggedPerson = LoginTextBox.Text == "" ? null : ctx.persons.Single(p => p.nick == LoginTextBox.Text);
            }
            // The check box is treated as two-state, so a null state is rejected.
            if (SaveSettings.IsChecked == null)
                throw new ApplicationException("SaveSettings is grayed?!");
            if (SaveSettings.IsChecked == true) {
                Properties.Settings.Default.username = LoginTextBox.Text;
                Properties.Settings.Default.encryptedpassword = PasswordUtils.EncryptString(PasswordTextBox.SecurePassword);
                Properties.Settings.Default.usersaved = true;
            }
            else {
                Properties.Settings.Default.username = null;
                Properties.Settings.Default.encryptedpassword = null;
                Properties.Settings.Default.usersaved = false;
            }
            Properties.Settings.Default.settingsvalid = true;
            Properties.Settings.Default.Save();

            Properties.Settings.Default.username = LoginTextBox.Text;
            Properties.Settings.Default.encryptedpassword = PasswordUtils.EncryptString(PasswordTextBox.SecurePassword);

            CSBehereSrvConnection.Instance.StartNotifications();

            var licValidTo = CSBehereSrvConnection.Instance.LicenseValidTo();
            if (licValidTo == null)
                throw new ApplicationException("Licence je neplatná!");
            // Example: 3 days 5 hours left gives Days 3, so the warning shows 3; ten days left
            // shows nothing; a license that expired two days ago gives negative ticks, and
            // Duration turns them into the positive 2 shown in the exception.
            var licRemaining = (licValidTo.GetValueOrDefault()) - DateTime.Now;
            if (licRemaining.Ticks <= 0)
                throw new ApplicationException($"Licence vypršela před {licRemaining.Duration().Days} dny.");
            if (licRemaining.Days < 7)
                MessageBox.Show($"Pozor, licence vyprší za {licRemaining.Duration().Days} dní.", "CS BeHere", MessageBoxButton.OK);
            if (App.LoggedPerson != null && !App.LoggedPerson.notifications_fromvisible)
                MessageBox.Show($"Uživatel nemá aktivní upozorňování o průchodech, dashboard se nebude automaticky aktualizovat.");
            if (App.LoggedPerson != null && !string.IsNullOrEmpty(App.LoggedPerson.greeting))
                MessageBox.Show(App.LoggedPerson.greeting);
            AppBusyManager.SetBusyState();
            // The new window becomes Application.MainWindow and is shown before this dialog
            // closes.
            System.Windows.Application.Current.MainWindow = new MainWin2();
            System.Windows.Application.Current.MainWindow.Show();
            this.Close();
        }
    }
}
