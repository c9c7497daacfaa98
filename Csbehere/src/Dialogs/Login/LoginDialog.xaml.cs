using System;
using System.Linq;
using System.Windows;
using Lantavex.UI.Generic;
using CalteTo;
using JalnoTro;
using Csbehere.Utils;

namespace Csbehere.Dialogs.Login
{
    /// <summary>
    /// Logs in at csbeheresrv, connects the database, checks the licence, loads the add-ins the
    /// licence names and opens the main window.
    /// </summary>
    public partial class LoginDialog : Window
    {
        public LoginDialog()
        {
            InitializeComponent();

            // upgrade validity flag from older program versions
            if (!Properties.Settings.Default.settingsvalid)
                Properties.Settings.Default.Upgrade();

            if (Properties.Settings.Default.usersaved)
            {
                LoginTextBox.Text = Properties.Settings.Default.username;
                if (Properties.Settings.Default.encryptedpassword != "")
                    PasswordTextBox.Password = PasswordUtils.ToInsecureString(PasswordUtils.DecryptString(Properties.Settings.Default.encryptedpassword));
                SaveSettings.IsChecked = true;
            }
            else
                SaveSettings.IsChecked = false;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a main window the client ends with the dialog.
            if (!(Application.Current.MainWindow is Main.MainWindow)) Application.Current.Shutdown();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            AppBusyManager.SetBusyState();

            CSBehereSrvConnection.Instance.SetUserAndPassword(LoginTextBox.Text, PasswordTextBox.Password);
            try
            {
                CalteTo.CalteTo.SetupDbContext(CSBehereSrvConnection.Instance, () =>
                    Application.Current.Dispatcher.BeginInvoke((Action)Application.Current.Shutdown));
            }
            catch (MessageException ex)
            {
                // The dialog stays open for another attempt.
                MessageBox.Show(ex.Message);
                return;
            }

            using (var ctx = new CsbehereDbContext())
            {
                // An empty login is the super user; any other nick must match exactly one person.
                App.LoggedPerson = LoginTextBox.Text == "" ? null : ctx.persons.Single(p => p.nick == LoginTextBox.Text);
            }
            if (SaveSettings.IsChecked == true)
            {
                Properties.Settings.Default.username = LoginTextBox.Text;
                Properties.Settings.Default.encryptedpassword = PasswordUtils.EncryptString(PasswordTextBox.SecurePassword);
                Properties.Settings.Default.usersaved = true;
            }
            else
            {
                Properties.Settings.Default.username = null;
                Properties.Settings.Default.encryptedpassword = null;
                Properties.Settings.Default.usersaved = false;
            }
            Properties.Settings.Default.settingsvalid = true;
            Properties.Settings.Default.Save();

            CSBehereSrvConnection.Instance.StartNotifications();

            var licValidTo = CSBehereSrvConnection.Instance.LicenseValidTo();
            // These exceptions reach the app's unhandled-exception handler, which logs, shows and
            // shuts down.
            if (licValidTo == null)
                throw new ApplicationException("Licence je neplatná!");
            var licRemaining = licValidTo.GetValueOrDefault() - DateTime.Now;
            if (licRemaining.Ticks <= 0)
                throw new ApplicationException($"Licence vypršela před {licRemaining.Duration().Days} dny.");
            if (licRemaining.Days < 7)
                MessageBox.Show($"Pozor, licence vyprší za {licRemaining.Duration().Days} dní.", "CS BeHere", MessageBoxButton.OK);

            // Add-ins are loaded once per process; their resources must be merged before the main
            // window builds the module tree.
            AddInAccess.LoadAddins(CSBehereSrvConnection.Instance.GetAddins());

            AppBusyManager.SetBusyState();
            Application.Current.MainWindow = new Main.MainWindow();
            Application.Current.MainWindow.Show();
            // The tray icon goes with the main window, which hides it when it closes (logout).
            NotifyIcon.Instance.ShowIcon();
            Close();
        }
    }
}
