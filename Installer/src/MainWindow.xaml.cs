/*
 * Runs a WPF setup wizard that gathers settings tab by tab and then installs a Windows account,
 * optional report server content, a SQL database, a client, a certificate, a Windows service and
 * an optional IIS site. NextBt_OnClick validates the current tab and then asks the injected
 * ISwitchTabController to advance. The database and reports checks end in background tasks, so
 * they return false at once and advance the wizard themselves from the UI thread.
 * InstallBt_OnClick runs Installation on a worker thread, which copies every UI value through
 * Synchronized and then calls the installer objects in a fixed order. Progress text reaches the
 * window through the IInstallerMain methods, which any thread may call.
 */
using Lantavex.UI.Generic;
using Installer.Installers;
using Installer.Resources;
using Library;
using Microsoft.SqlServer.Management.Smo.Wmi;
using ReportService2010;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using static Installer.Resources.Constants;
using Application = System.Windows.Application;
using TabControl = System.Windows.Controls.TabControl;

namespace Installer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    partial class MainWindow : Window, INotifyPropertyChanged, IInstallerMain
    {
        /// <summary>
        /// Moves between tabs. Each OnNextStep/OnPrevStep call returns the tab that is now
        /// selected, and OnSwitchNextTab/OnSwitchPrevTab use that tab to adjust the buttons.
        /// </summary>
        ISwitchTabController _controller;
        /// <summary>
        /// Backs ReportsList. InitReportsList fills it, and the select/deselect buttons change its
        /// check states. Installation passes ReportsList.Items to the report server step.
        /// </summary>
        IList<CheckedItem> _reports;
        /// <summary>
        /// The shared data source for the reports. InitDataSource builds it,
        /// DataSource_OnDoubleClick may replace it, ReportsTab_OnSelect may rewrite its connect
        /// string, and Installation reads its name and definition.
        /// </summary>
        DataSource _dataSource;
        /// <summary>
        /// The installer objects are created once in the constructor and kept across clicks of
        /// Install. A repeated run therefore checks the Installed flag on the same instances before
        /// it calls Install again.
        /// </summary>
        IISInstaller _iisInstaller;
        ReportServerInstaller _reportServerInstaller;
        CSServiceInstaller _serviceInstaller;
        CertificateInstaller _certificateInstaller;
        ClientInstaller _clientInstaller;

        /// <summary>
        /// The view models are the bindings' sources because DataContext is the window itself.
        /// </summary>
        public ViewModel.WinAccountVM WinAccountVM { get; } = new ViewModel.WinAccountVM();
        /// <summary>
        /// This one has no initializer because it needs DatabaseVM. The constructor assigns it
        /// after DataContext is set.
        /// </summary>
        public ViewModel.LicenceTabVM LicenceTabVM { get; }
        public ViewModel.DatabaseVM DatabaseVM { get; } = new ViewModel.DatabaseVM();
        public ViewModel.WebAppVM WebAppVM { get; } = new ViewModel.WebAppVM();
        public ViewModel.ReportsVM ReportsVM { get; } = new ViewModel.ReportsVM();
        /// <summary>
        /// Starts out unsuccessful. It becomes true only when an installation run returns true in
        /// InstallBt_OnClick.
        /// </summary>
        public ViewModel.FinishTabVM FinishTabVM { get; } = new ViewModel.FinishTabVM() { IsSuccessfull = false };

        /// <summary>
        /// Created lazily on first access and reused after that.
        /// </summary>
        RelayCommand<TextBox> _chooseDirCommand;
        public RelayCommand<TextBox> ChooseDirCommand => _chooseDirCommand ?? (_chooseDirCommand = new RelayCommand<TextBox>((tb) =>
        {
            // Passes true so the chosen path is pushed into the bound view-model property.
            // Otherwise a Text value set from code could stay only in the control.
            BrowseClick(tb, true);
        }));

        /// <summary>
        /// Standard INotifyPropertyChanged helper. Equal values are ignored and return false with
        /// no event. Because static Equals is used, a null in storage or value does not throw.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is given.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// Bound passthrough to the data source name. It reads as an empty string while there is no
        /// data source, and a value set at that time is dropped.
        /// </summary>
        public string DataSourceName
        {
            get => _dataSource != null ? _dataSource.Name : "";
            set
            {
                if (_dataSource != null)
                    _dataSource.Name = value;
            }
        }

        /// <summary>
        /// When true, ReportsTab_OnSelect replaces the data source's connect string with the one
        /// built from the database tab. DataSource_OnDoubleClick sets it from the dialog's
        /// UseDefault, so a custom definition survives later tab switches.
        /// </summary>
        bool _canModifyDataSource = true;

        /// <summary>
        /// Order matters here. The controls exist only after InitializeComponent. The controller
        /// receives its buttons and tab control before any navigation. ReportsList needs its
        /// ItemsSource before InitDataSource, because that method scans ReportsList.Items.
        /// </summary>
        public MainWindow(ISwitchTabController controller)
        {
            InitializeComponent();
            DataContext = this;
            _controller = controller;
            _controller.SetNextControl(NextBt);
            _controller.SetPrevControl(PrevBt);
            _controller.SetTabControl(TabControl);
            InitReportsList();
            ReportsList.ItemsSource = _reports;
            InitDataSource();

            // Clicking anywhere on the window body drags the window (see MainWindow_MouseDown).
            MouseDown += MainWindow_MouseDown;

            LicenceTabVM = new ViewModel.LicenceTabVM(DatabaseVM);
            // Set after DataContext, so the licence tab's binding is told of it.
            RaisePropertyChanged(nameof(LicenceTabVM));

            // Each installer gets this window as IInstallerMain so it can write progress lines.
            // The service installer also gets the licence tab's query method as a delegate.
            _certificateInstaller = new CertificateInstaller(this);
            _clientInstaller = new ClientInstaller(this);
            _iisInstaller = new IISInstaller(this);
            _reportServerInstaller = new ReportServerInstaller(this);
            _serviceInstaller = new CSServiceInstaller(this, LicenceTabVM.QueryLicenceAsync);

            // Copies a string into a new SecureString one character at a time, then makes it
            // read-only.
            var string2securestring = new System.Func<string, SecureString>(s => { var ss = new SecureString(); foreach (var c in s) { ss.AppendChar(c); } ss.MakeReadOnly(); return ss; });

            var adminPassword = string2securestring("");
            // Both password fields get the very same SecureString instance.
            WinAccountVM.Password1 = adminPassword;
            WinAccountVM.Password2 = adminPassword;
            // Defaults: backups are scheduled into a fixed folder, and the client goes into a
            // fixed folder. The user can change both on their tabs.
            DatabaseVM.ScheduleBackups = true;
            DatabaseVM.BackupsFolder = @"C:\MIVEZO\Otvírák\BACKUP";
            ClientPathTB.Text = @"C:\MIVEZO\Otvírák\Client";
        }

        /// <summary>
        /// Shows a WinForms folder picker that opens at the box's current path when there is one.
        /// The box changes only if the user confirms with OK. The client and service browse buttons
        /// pass updatesource false; their boxes are read directly as Text.
        /// </summary>
        private void BrowseClick(TextBox tb, bool updatesource)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();

            if (!string.IsNullOrEmpty(tb.Text))
                dlg.SelectedPath = tb.Text;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tb.Text = dlg.SelectedPath;
                if (updatesource)
                {
                    var bexp = tb.GetBindingExpression(TextBox.TextProperty);
                    bexp.UpdateSource();
                }
            }
        }

        /// <summary>
        /// A non-null Error on the account view model means a field failed validation, and its text
        /// is shown. If an account with the name already exists, the user must agree with Yes to
        /// reuse it. Install_AdminAccount then updates that account's password instead of creating
        /// a new account.
        /// </summary>
        private bool CheckAdminTab()
        {
            if (WinAccountVM.Error != null)
            {
                Warning("Některá pole nejsou správná: " + WinAccountVM.Error);
                return false;
            }

            bool chk = CSWinAccounts.ExistsUser(WinAccountVM.AdminAccountName);
            if (chk)
            {
                var res = new MessageBox("Účet s tímto jmeném již existuje. Použít již existující?", "", MessageBox.IconType.Question, MessageBox.Buttons.YesNo).Show();
                if (res != System.Windows.Forms.DialogResult.Yes)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The path must not be blank. The DirectoryInfo constructor is used only because it throws
        /// on a malformed path, and its message is shown. Whether the folder exists is not checked.
        /// </summary>
        private bool CheckClientTab()
        {
            var path = ClientPathTB.Text;
            if (string.IsNullOrWhiteSpace(path))
            {
                Warning("Zadejte cestu a cílovou složku");
                return false;
            }

            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                return true;
            }
            catch (Exception ex)
            {
                Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Passes only if a certain registry key exists under the installer dependencies tree of
        /// the local machine.
        /// </summary>
        private bool CheckRequirementsTab()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Installer\Dependencies\{f65db027-aff3-4070-886a-0d87064aabb1}"))
            {
                if (key == null)
                {
                    // Clears any wait cursor before the modal message. Synchronized makes this
                    // work from any thread.
                    Synchronized(() => { Mouse.OverrideCursor = null; });
                    // The message text comes from VCRedistrWarning and offers a download link.
                    // Returning false keeps the wizard on the start tab.
                    PathMessageBox.Show(this, "Dependency not found", VCRedistrWarning, "https://www.microsoft.com/en-us/download/details.aspx?id=40784");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Runs on a background task started by CheckDatabaseTab. The message helpers all marshal
        /// to the UI thread, and Question blocks the task until the user answers. The connection
        /// uses integrated security, so it runs as the Windows user running the installer. Any
        /// exception not caught here, for example a version string with fewer than three parts, is
        /// caught by the task in CheckDatabaseTab and shown there.
        /// </summary>
        private bool CheckDatabaseTab_Internal()
        {
            // check connection
            try
            {
                var builder = new SqlConnectionStringBuilder()
                {
                    DataSource = DatabaseVM.SelectedIntance,
                    IntegratedSecurity = true
                };
                CSSqlServer.TestServerConnect(builder.ConnectionString);
            }
            catch (Exception ex)
            {
                Error("Nelze se připojit k SQL serveru:\n" + ex.Message);
                return false;
            }

            // check user has right to create databases
            try
            {
                if (!CSSqlServer.CheckUserPermissions(DatabaseVM.SelectedIntance))
                {
                    Error("Uživatel nemá práva zakládat databázi SQL Serveru.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Error(ex.Message);
                return false;
            }

            #region sql server version check

            // The query result is cast to a jagged array, and the first cell of the first row is
            // the version string.
            var version = (string)((object[][])CSSqlServer.SqlDataQuery("SELECT SERVERPROPERTY('ProductVersion')", DatabaseVM.SelectedIntance))[0][0];
            // The first three dot-separated parts are read as major, minor and a build number,
            // which the code calls revision. For example, "13.0.5026.0" gives 13, 0 and 5026, and
            // the SQL 2016 case passes with no question because 5026 is not below 5026.
            var version_parts = version.Split('.');
            if (!int.TryParse(version_parts[0], out int major)
                || !int.TryParse(version_parts[1], out int minor)
                || !int.TryParse(version_parts[2], out int revision))
            {
                Error($"error parsing sql server version string: {version}");
                return false;
            }
            // Anything below major version 10 is refused outright with no option to continue.
            if (major < 10)
            {
                Error("Příliš stará verze SQL serveru: " + version);
                return false;
            }
            switch (major)
            {
                case 10: // sql 2008
                    // For major version 10, minor 0 and minor 50 each have their own build
                    // threshold. Any other minor asks the user whether to continue. For example,
                    // "10.50.4000" is below 6000, so the user is asked about SP3.
                    switch (minor)
                    {
                        case 0: // sql 2008 RTM
                            if (revision < 6000) // SP4
                                if (!Question("Na vybraném SQL 2008 není nainstalován SP4. Přesto pokračovat?"))
                                    return false;
                            break;
                        case 50: // sql 2008 R2
                            if (revision < 6000) // SP3
                                if (!Question("Na vybraném SQL 2008 R2 není nainstalován SP3. Přesto pokračovat?"))
                                    return false;
                            break;
                        default:
                            if (!Question("Neočekávaná verze SQL 2008: " + version + ". Přesto pokračovat?"))
                                return false;
                            break;
                    }
                    break;
                // Majors 11 to 13 compare only the build number, and the minor is ignored. Below a
                // threshold the user may still continue by answering Yes.
                case 11: // sql 2012
                    if (revision < 7001) // SP4
                        if (!Question("Na vybraném SQL 2012 není nainstalován SP4. Přesto pokračovat?"))
                            return false;
                    break;
                case 12: // sql 2014
                    if (revision < 6024) // SP3
                        if (!Question("Na vybraném SQL 2014 není nainstalován SP3. Přesto pokračovat?"))
                            return false;
                    break;
                case 13: // sql 2016
                    if (revision < 5026) // SP2
                        if (!Question("Na vybraném SQL 2016 není nainstalován SP2. Přesto pokračovat?"))
                            return false;
                    break;
                default:
                    if (major < 14)
                    {
                        Error($"internal error getting major sql version from versionstring {version}");
                        return false;
                    }
                    // all since and including 2017 are fine
                    break;
            }

            #endregion

            return true;
        }
        /// <summary>
        /// Runs in three stages. First, synchronous field checks return false with warnings. Next
        /// comes the TCP port check, where the user can continue past a warning. Last, the
        /// connection, permission and version checks run on a background task. This method itself
        /// always returns false, so NextBt_OnClick does not advance. The task advances the wizard
        /// on the UI thread once CheckDatabaseTab_Internal returns true.
        /// </summary>
        private bool CheckDatabaseTab()
        {
            var validation = DatabaseVM.Validate();
            if (validation.Any())
            {
                foreach (var message in validation)
                    Warning(message);
                return false;
            }

            // The two database password boxes must match only when the database password is not
            // set to reuse the Windows password.
            if (PwdSameAsWin.IsChecked != true && DBPwd1.Password != DBPwd2.Password)
            {
                Warning("Zadaná hesla se liší");
                return false;
            }

            if (string.IsNullOrWhiteSpace(DBLogin.Text))
            {
                Warning("Zadejte login administrátora");
                return false;
            }

            #region Check tcp port

            try
            {
                var protocol = "Tcp";
                // extract allegedly unique instance name from "SERVER\MSSQL2017" - ignore servername
                var mm = Regex.Match(DatabaseVM.SelectedIntance, @"[\/\\](\w+)$");
                var instance = mm.Success ? mm.Groups[1].Value : "MSSQLSERVER";

                // Reads SQL Server network settings through SMO's WMI provider on the local
                // machine. An instance on another machine therefore fails the Contains check.
                var mc = new ManagedComputer();

                // Chooses the 64-bit WMI provider on 64-bit Windows, so instances of that
                // architecture are listed.
                if (Environment.Is64BitOperatingSystem)
                {
                    mc.ConnectionSettings.ProviderArchitecture = ProviderArchitecture.Use64bit;
                }

                if (!mc.ServerInstances.Contains(instance))
                {
                    Error("Server instance " + instance + " does not exist on local server");
                    return false;
                }

                var i = mc.ServerInstances[instance];
                if (!i.ServerProtocols.Contains(protocol))
                {
                    Error("Protocol " + protocol + " not found in " + instance + " on local server");
                    return false;
                }

                var prot = i.ServerProtocols[protocol];
                var enabled1432 = false;
                // The flag becomes true if at least one IP address entry is enabled and has a
                // non-empty TcpPort. An entry with no Enabled property counts as enabled.
                foreach (ServerIPAddress ip in prot.IPAddresses)
                {
                    var isEnabled = ip.IPAddressProperties.Contains("Enabled")
                        ? ((bool)ip.IPAddressProperties["Enabled"].Value) == true : true;
                    if (!isEnabled)
                        continue;
                    var isTcpPortConfigured = (string)ip.IPAddressProperties["TcpPort"].Value != "";
                    if (!isTcpPortConfigured)
                        continue;
                    enabled1432 = true;
                }
                // A missing fixed port is only a warning. Cancel stays on the tab and OK
                // continues.
                if (enabled1432 == false)
                {
                    if (new MessageBox("Vybraný SQL server nemá nakonfigurovaný fixní Tcp port. Budete muset sami vypnout/příslušně přizpůsobit firewall, aby bylo možné spustit aplikaci i z jiných počítačů v síti.", "", MessageBox.IconType.Warning, MessageBox.Buttons.OKCancel).Show() != System.Windows.Forms.DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // If reading the WMI settings fails, the user gets the same choice, with the
                // exception message appended.
                if (new MessageBox("Nepodařilo se zkontrolovat, zda má vybraný SQL server nakonfigurovaný fixní Tcp port. " +
                        "Budete to muset ověřit sami a případně vypnout/příslušně přizpůsobit firewall, " +
                        "aby bylo možné spustit aplikaci i z jiných počítačů v síti.\n" + ex.Message, "", MessageBox.IconType.Warning, MessageBox.Buttons.OKCancel).Show() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
            }

            #endregion Check tcp port

            // Locks navigation and shows the wait panel while the task runs, so the user cannot
            // move on or back in the meantime.
            NextBt.IsEnabled = false;
            PrevBt.IsEnabled = false;
            ServersTabPanel.Visibility = System.Windows.Visibility.Hidden;
            ServersTabWait.Visibility = System.Windows.Visibility.Visible;

            Task.Factory.StartNew(() =>
            {
                bool ok;
                try
                {
                    ok = CheckDatabaseTab_Internal();
                }
                catch (Exception ex)
                {
                    Error(ex.Message);
                    ok = false;
                }
                finally
                {
                    // The finally block always restores the panel and buttons, whether the check
                    // passed, failed or threw.
                    Synchronized(() =>
                    {
                        ServersTabPanel.Visibility = System.Windows.Visibility.Visible;
                        ServersTabWait.Visibility = System.Windows.Visibility.Hidden;
                        NextBt.IsEnabled = true;
                        PrevBt.IsEnabled = true;
                    });
                }
                // Moving to the next tab goes through Synchronized because the controller and the
                // tab hooks touch controls.
                if (ok)
                    Synchronized(() => OnSwitchNextTab(_controller.OnNextStep()));
            });
            // Always false here. The real result arrives asynchronously through the task above.
            return false;
        }

        /// <summary>
        /// Nothing is checked when the web application will not be installed. Otherwise the virtual
        /// path and pool name are checked against CSIIS's invalid-character rules, and the error
        /// lists the forbidden characters.
        /// </summary>
        private bool CheckIISTab()
        {
            if (!WebAppVM.Install)
                return true;

            if (!CSIIS.IsAppPathValid(WebAppVM.VirtualAppPath))
            {
                Error("Virtuální cesta obsahuje neplatné znaky\n" + string.Join(" ", CSIIS.InvalidApplicationPathCharacters().ToList()));
                return false;
            }

            if (string.IsNullOrWhiteSpace(WebAppVM.AppPool))
            {
                Warning("Zadejte název fondu aplikace");
                return false;
            }

            if (!CSIIS.IsAppPoolNameValid(WebAppVM.AppPool))
            {
                Error("Fond aplikace obsahuje neplatné znaky\n" + string.Join(" ", CSIIS.InvalidApplicationPoolNameCharacters().ToList()));
                return false;
            }

            return true;
        }
        /// <summary>
        /// If report installation is off, the web desktop shortcut option is switched off too, and
        /// the tab passes. Otherwise the data source name, folder and server URL are checked at
        /// once. The URL's format and a test connection then run on a background task, and the
        /// method returns false as CheckDatabaseTab does.
        /// </summary>
        private bool CheckReportsTab()
        {
            if (ReportsVM.Install == false)
            {
                WebAppVM.CreateShortcut = false;
                return true;
            }

            var datasourceName = DataSourceNameTB.Text;
            if (string.IsNullOrWhiteSpace(datasourceName))
            {
                Warning("Zadejte název pro datasource");
                return false;
            }

            if (!CSReportServer.Utilities.IsFileNameValid(datasourceName))
            {
                Error("Datasource obsahuje neplatné znaky\n" + string.Join(" ", CSReportServer.Utilities.InvalidFileNameCharacters().ToList()));
                return false;
            }

            var datasourcePath = ReportsVM.DataSourcesPath;
            if (string.IsNullOrWhiteSpace(datasourcePath))
            {
                Warning("Zadejte adresář pro uložení datasourcu");
                return false;
            }

            if (!CSReportServer.Utilities.IsPathValid(datasourcePath))
            {
                Error("Adresář pro uložení datasourcu obsahuje neplatné znaky\n" + string.Join(" ", CSReportServer.Utilities.InvalidPathCharacters().ToList()));
                return false;
            }

            var reportServer = ReportsVM.ServerURL;
            if (string.IsNullOrWhiteSpace(reportServer))
            {
                Warning("Zadejte url reportovacího serveru");
                return false;
            }

            // The label text is read here on the UI thread, because the task below may not touch
            // controls. It serves as the title of the URL error.
            var reportServerTitle = ReportServerLabel.Content?.ToString() ?? "";

            NextBt.IsEnabled = false;
            PrevBt.IsEnabled = false;
            ReportsTabPanel.Visibility = System.Windows.Visibility.Hidden;
            ReportsTabWait.Visibility = System.Windows.Visibility.Visible;
            Task.Factory.StartNew(() =>
            {
                // Set by the first failing check. Each later check runs only while it is still
                // false, so only one error is shown.
                bool err = false;

                #region check url
                if (!err)
                {
                    try
                    {
                        // Constructed only to make a malformed URL throw UriFormatException.
                        new Uri(reportServer);
                    }
                    catch (UriFormatException ex)
                    {
                        Error(ex.Message, reportServerTitle);
                        err = true;
                    }
                }
                #endregion

                #region check report server

                if (!err)
                {
                    try
                    {
                        // Opens a client for the given URL, calls TestConnect and disposes the
                        // client. Any exception counts as a failed connection.
                        using (CSReportServer.ReportServer2010 rs = new CSReportServer.ReportServer2010(new Uri(reportServer)))
                        {
                            rs.TestConnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        Error("Nelze se připojit k report serveru: \n" + ex.Message);
                        err = true;
                    }
                }
                #endregion
                // Always restores the tab and buttons. The wizard moves on only when both checks
                // passed.
                Synchronized(() =>
                {
                    ReportsTabPanel.Visibility = System.Windows.Visibility.Visible;
                    ReportsTabWait.Visibility = System.Windows.Visibility.Hidden;
                    NextBt.IsEnabled = true;
                    PrevBt.IsEnabled = true;
                    if (!err)
                        OnSwitchNextTab(_controller.OnNextStep());
                });
            });
            return false;
        }

        /// <summary>
        /// Only checks that the service name and target folder are not blank. Whether the folder is
        /// valid is left to the installation.
        /// </summary>
        private bool CheckServiceTab()
        {
            var serviceName = ServiceNameTB.Text;
            if (string.IsNullOrWhiteSpace(serviceName))
            {
                Warning("Zadejte název služby");
                return false;
            }
            var servicePath = ServicePathTB.Text;
            if (string.IsNullOrWhiteSpace(servicePath))
            {
                Warning("Zadejte adresář, kam nainstalovat službu");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The message helpers go through Synchronized, so the background tasks and the
        /// installation thread can call them. Each blocks its caller until the user closes the box.
        /// </summary>
        private void Error(string msg, string title = "")
        {
            Synchronized(() =>
                new MessageBox(msg, title, MessageBox.IconType.Error, MessageBox.Buttons.OK).Show());
        }
        private void Warning(string msg)
        {
            Synchronized(() =>
                new MessageBox(msg, MessageBox.IconType.Warning).Show());
        }
        /// <summary>
        /// Synchronized runs the action to completion on the UI thread in both of its branches, so
        /// res is always set before res.Value is read. The result is true only for Yes.
        /// </summary>
        private bool Question(string msg, string title = "")
        {
            bool? res = null;
            Synchronized(() => res =
                new MessageBox(msg, title, MessageBox.IconType.Question, MessageBox.Buttons.YesNo).Show()
                    == System.Windows.Forms.DialogResult.Yes);
            return res.Value;
        }
        /// <summary>
        /// Used for failures during installation. It shows the message and the stack trace in a box
        /// that can scroll and be resized.
        /// </summary>
        private void ErrorException(string msg, string stackTrace, string title)
        {
            Synchronized(() =>
                new MessageBox("Message:\n" + msg + "\nStack trace:\n" + stackTrace, title, MessageBox.IconType.Error, MessageBox.Buttons.OK) { UseScrollbars = true, Resize = true }.Show());
        }
        /// <summary>
        /// On the finish tab, Next is replaced by Close.
        /// </summary>
        private void FinishTab_OnSelect()
        {
            NextBt.Visibility = Visibility.Collapsed;
            CloseBt.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Starts with a data source named "SharedDataSource" with no definition. It takes the
        /// first shared data source referenced by any listed report, looking at the reports in
        /// order. If a matching .rds file exists in the data sources folder, that name and the
        /// Extension and ConnectString from its XML are used. An element that is missing or empty
        /// leaves the matching field unset.
        /// </summary>
        private void InitDataSource()
        {
            DataSource ds = new DataSource() { Name = "SharedDataSource" };

            var sharedName = "";
            foreach (var rep in ReportsList.Items)
            {
                var names = CSReportServer.Local.GetSharedDataSources((((CheckedItem)rep).Item as ReportItem).FullName);
                if (names.Count > 0)
                {
                    sharedName = names.First();
                    break;
                }
            }
            if (!string.IsNullOrEmpty(sharedName))
            {
                var rds = System.IO.Path.Combine(Properties.Resources.DataSourcesFolder, sharedName + ".rds");
                if (File.Exists(rds))
                {
                    ds.Name = sharedName;
                    DataSourceDefinition def = new DataSourceDefinition();
                    XmlDocument doc = new XmlDocument();
                    doc.Load(rds);
                    var conn = doc.SelectSingleNode("/RptDataSource/ConnectionProperties");
                    if (conn != null)
                    {
                        var n = conn.SelectSingleNode("Extension");
                        if (n != null && !string.IsNullOrEmpty(n.InnerText))
                        {
                            def.Extension = n.InnerText;
                        }
                        n = conn.SelectSingleNode("ConnectString");
                        if (n != null && !string.IsNullOrEmpty(n.InnerText))
                        {
                            def.ConnectString = n.InnerText;
                        }
                    }

                    ds.Item = def;
                    // Fills the name box only when a matching .rds file was found. CheckReportsTab
                    // and DataSource_OnDoubleClick both read this box.
                    DataSourceNameTB.Text = sharedName;
                }
            }

            _dataSource = ds;
        }

        /// <summary>
        /// Adds every .rdl file from the reports folder, each checked by default. If the folder
        /// does not exist, the list stays empty.
        /// </summary>
        private void InitReportsList()
        {
            _reports = new List<CheckedItem>();
            var reportsPath = Properties.Resources.ReportsFolder;

            if (Directory.Exists(reportsPath))
                foreach (var file in Directory.GetFiles(reportsPath, "*.rdl"))
                    _reports.Add(new CheckedItem(new ReportItem(file), true));
        }

        /// <summary>
        /// On the installation tab, Next is replaced by Install. OnSwitchPrevTab reverses this.
        /// </summary>
        private void InstallationTab_OnSelect()
        {
            InstallBt.Visibility = Visibility.Visible;
            NextBt.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on the worker thread started by InstallBt_OnClick. All UI values are read in one
        /// Synchronized block first. The steps then run in order: admin account, report server if
        /// chosen, SQL, client, certificate, service, and IIS if chosen. A step whose installer is
        /// already Installed is only reported. Each step is written as success &amp;&amp;
        /// Install(), so once one returns false every later Install call is skipped. Any exception
        /// in a step shows that step's name and returns false at once.
        /// </summary>
        bool Installation()
        {
            #region Variable definitions

            #region get data from GUI, source data changes during the installation and must be done on UI thread
            DataSourceDefinitionOrReference dataSourceDefinition = null;
            ItemCollection items = null;
            var iisAppPath = "";
            var databaseName = "";
            var databaseAdminLogin = "";
            var databaseAdminPwd = "";
            var serverName = "";
            var bakFilePath = "";

            var adminPasswd = "";
            var adminGroup = "";

            var sqlClientUser = Installer.Properties.Resources.SqlClient;
            var sqlClientPwd = "";

            String reportServerUrl = "", dataSourcesPath = "", dataSourceName = "";

            String reportsPath = Installer.Properties.Resources.ReporstServerFolder;
            String sharedDataSource = "";

            String poolName = "", iisVirtualPath = "";

            String serviceName = "", serviceDest = "";
            String serviceInstallFile = Installer.Properties.Resources.ServiceFolder;

            string certName = "", appId = Installer.Properties.Resources.AppID, ipPort = Installer.Properties.Resources.IPPort;

            String clientDest = "", clientSourceBin = Installer.Properties.Resources.ClientFolder;

            string backupsFolder = "", adminAccountFullName = "";

            bool installIIS = false;
            bool installRoports = false;
            bool success = true;
            bool createStartMenuShortcut = true;
            bool createDesktopShortcut = true;
            bool createDesktopWebShortcut = true;

            #endregion
            #endregion

            // If the length resource does not parse as an integer, pwdlen stays 0.
            int.TryParse(Installer.Properties.Resources.SqlClientPasswordLength, out int pwdlen);
            // Generated once per run. The same SQL client password goes to the SQL, service and
            // IIS steps so they all agree.
            sqlClientPwd = CSUtilities.GeneratePassword(pwdlen, 1);   // will be used further after

            Synchronized(() => // get data from UI thread
            {
                iisAppPath = WebAppVM.PhysicalPath;
                databaseName = DatabaseVM.DatabaseName;
                databaseAdminLogin = DBLogin.Text;
                // Uses the Windows account password when the database password is set to reuse it,
                // and the second password box otherwise.
                databaseAdminPwd = (PwdSameAsWin.IsChecked == true ? WinAccountVM.Password : DBPwd1.Password);
                bakFilePath = DatabaseVM.InitBackup.BackupFile;
                serverName = DatabaseVM.SelectedIntance;
                //---------
                adminPasswd = WinAccountVM.Password;
                adminGroup = WinAccountVM.SelectedUserGroup;
                //--------
                reportServerUrl = ReportsVM.ServerURL;
                dataSourcesPath = ReportsVM.DataSourcesPath;
                dataSourceName = _dataSource.Name;
                dataSourceDefinition = _dataSource.Item;
                // Joins the folder and the name with a slash. For example, folder "/Data Sources"
                // and name "SharedDataSource" give "/Data Sources/SharedDataSource".
                sharedDataSource = ReportsVM.DataSourcesPath + "/" + DataSourceNameTB.Text;
                items = ReportsList.Items;
                //------
                installIIS = WebAppVM.Install;
                installRoports = ReportsVM.Install;
                poolName = WebAppVM.AppPool;
                iisVirtualPath = WebAppVM.VirtualAppPath;
                //----
                clientDest = ClientPathTB.Text;
                createStartMenuShortcut = ClientStartShortcut.IsChecked == true;
                createDesktopShortcut = ClientDesktopShortcut.IsChecked == true;
                createDesktopWebShortcut = WebAppVM.CreateShortcut;
                //----
                certName = CertificateNameTB.Text;
                serviceName = ServiceNameTB.Text;
                serviceDest = ServicePathTB.Text;
                //----
                backupsFolder = DatabaseVM.BackupsFolder;
                adminAccountFullName = WinAccountVM.AdminAccountFullName;
                //----
            });

            // Turns the chosen backup file path into an absolute path through FileInfo.FullName,
            // resolving relative paths against the current directory.
            if (bakFilePath != null)
            {
                FileInfo fileInfo = new FileInfo(bakFilePath);

                bakFilePath = fileInfo.FullName;
                if (string.IsNullOrEmpty(bakFilePath))
                    throw new Exception("Backup file not found");
            }
            #region Create the admin account
            try
            {
                success = success && Install_AdminAccount(WinAccountVM.AdminAccountName, adminPasswd, adminGroup);
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "Creating admin account");
                return false;
            }
            #endregion Admin account

            #region Report server
            // The report server step runs before the database step. It is handed the app pool name
            // and whether IIS is being set up.
            if (installRoports)
            {
                try
                {
                    if (_reportServerInstaller.Installed)
                    {
                        UpdateProgress("Report server...already done");
                    }
                    else
                    {
                        _reportServerInstaller.AdminName = WinAccountVM.AdminAccountName;
                        _reportServerInstaller.DataSourceDefinition = dataSourceDefinition as DataSourceDefinition;
                        _reportServerInstaller.DataSourceName = dataSourceName;
                        _reportServerInstaller.DataSourcesPath = dataSourcesPath;
                        _reportServerInstaller.IISAppPoolName = poolName;
                        _reportServerInstaller.ReportServerUrl = reportServerUrl;
                        _reportServerInstaller.Reports = items;
                        _reportServerInstaller.ReportsPath = reportsPath;
                        _reportServerInstaller.SetIIS = installIIS;
                        _reportServerInstaller.SharedDataSource = sharedDataSource;

                        success = success && _reportServerInstaller.Install();
                    }
                }
                catch (Exception ex)
                {
                    ErrorException(ex.Message, ex.StackTrace, "Report server");
                    return false;
                }
            }
            #endregion Report server

            #region Sql server
            try
            {
                // If a service with the chosen name is already installed, it is stopped first. The
                // SQL step only starts once the service has actually reached Stopped.
                if (Library.CSService.ServiceIsInstalled(serviceName))
                {
                    StartAction("Stopping " + serviceName + "...");
                    using (var service = new ServiceController(serviceName))
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    EndAction("ok");
                }

                // The SQL installer is created anew on every run, unlike the other installers, so
                // its Installed flag comes from a new instance each time.
                var sqlInstaller = new SQLServerInstaller(this, bakFilePath, sqlClientUser, sqlClientPwd, databaseName, serverName, databaseAdminLogin, databaseAdminPwd,
                    backupsFolder, adminAccountFullName);

                if (sqlInstaller.Installed)
                    UpdateProgress("Sql server...already done");
                else
                    success = success && sqlInstaller.Install();
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "Sql server");
                return false;
            }
            #endregion Sql server

            #region Building client
            try
            {
                if (_clientInstaller.Installed)
                {
                    UpdateProgress("Client...already done");
                }
                else
                {
                    // The client is configured with this machine's name as its server.
                    _clientInstaller.Server = Environment.MachineName;
                    _clientInstaller.DestinationDir = clientDest;
                    _clientInstaller.SourceDir = clientSourceBin;
                    _clientInstaller.CertificateName = certName;
                    _clientInstaller.DesktopShortcut = createDesktopShortcut;
                    _clientInstaller.WebDesktopShortcut = createDesktopWebShortcut;
                    _clientInstaller.StartShortcut = createStartMenuShortcut;
                    _clientInstaller.IISVirtualPath = iisVirtualPath;

                    success = success && _clientInstaller.Install();
                }
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "Client");
                return false;
            }
            #endregion Client

            #region Certificate + HTTPS binding needed for cookies
            try
            {
                if (_certificateInstaller.Installed)
                {
                    UpdateProgress("Certificate...already done");
                }
                else
                {
                    // int.Parse throws if the validity resource is not an integer. The catch below
                    // reports this as a certificate error.
                    _certificateInstaller.ValidTo = int.Parse(Installer.Properties.Resources.CertificateValidity);
                    _certificateInstaller.AppId = appId;
                    _certificateInstaller.IpPort = ipPort;
                    _certificateInstaller.CertName = certName;
                    _certificateInstaller.AccountName = adminAccountFullName;
                    // Writes the account name to the progress log before the certificate install.
                    UpdateProgress("acc name " + _certificateInstaller.AccountName);

                    success = success && _certificateInstaller.Install();
                }
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "Certificate");
                return false;
            }
            #endregion Certificate

            #region Installing service
            try
            {
                if (_serviceInstaller.Installed)
                {
                    UpdateProgress("Service...already done");
                }
                else
                {
                    _serviceInstaller.DestinationDir = serviceDest;
                    _serviceInstaller.SourceDir = serviceInstallFile;
                    _serviceInstaller.ServiceName = serviceName;
                    // The display name is the same as the service name.
                    _serviceInstaller.DisplayName = _serviceInstaller.ServiceName;
                    _serviceInstaller.AcountName = adminAccountFullName;
                    _serviceInstaller.AcountPassword = adminPasswd;
                    _serviceInstaller.SQLServer = serverName;
                    _serviceInstaller.Database = databaseName;
                    _serviceInstaller.SQLUser = sqlClientUser;
                    _serviceInstaller.SQLPasswd = sqlClientPwd;
                    _serviceInstaller.CertificateName = certName;
                    // The service is given the client file's full path inside the client target
                    // folder.
                    _serviceInstaller.ClientFilePath = System.IO.Path.Combine(clientDest, Installer.Properties.Resources.ClientFileName);

                    success = success && _serviceInstaller.Install();
                }
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "Service");
                return false;
            }
            #endregion Service

            #region Installing IIS
            // IIS comes last because it reads ServiceFilePath from the service installer
            // configured in the step above.
            if (installIIS)
            {
                try
                {
                    if (_iisInstaller.Installed)
                    {
                        UpdateProgress("IIS...already done");
                    }
                    else
                    {
                        _iisInstaller.PhysicalAppPath = iisAppPath;
                        _iisInstaller.ServiceExePath = _serviceInstaller.ServiceFilePath;
                        _iisInstaller.DatabaseName = databaseName;
                        _iisInstaller.PoolName = poolName;
                        // The site port is fixed at 80 and cannot be set anywhere in the window.
                        _iisInstaller.Port = 80;
                        _iisInstaller.ReportServerUrl = reportServerUrl;
                        _iisInstaller.ServerName = serverName;
                        _iisInstaller.UserName = sqlClientUser;
                        _iisInstaller.UserPasswd = sqlClientPwd;
                        _iisInstaller.VirtualAppPath = iisVirtualPath;

                        success = success && _iisInstaller.Install();
                    }
                }
                catch (Exception ex)
                {
                    ErrorException(ex.Message, ex.StackTrace, "IIS");
                    return false;
                }
            }
            #endregion IIS

            return success;
        }

        /// <summary>
        /// Creates the account in the chosen group, or updates the password of an account that
        /// already exists. It writes a two-part progress line, for example "Processing
        /// administrator account...created". It always returns true, so failures reach Installation
        /// only as exceptions.
        /// </summary>
        private bool Install_AdminAccount(string adminName, string adminPasswd, string adminGroup)
        {
            StartAction("Processing administrator account...");

            if (CSWinAccounts.ExistsUser(adminName))
            {
                CSWinAccounts.UpdateUser(adminName, adminPasswd);
                EndAction("updated");
            }
            else
            {
                CSWinAccounts.CreateUser(adminName, adminPasswd, adminGroup, "");
                EndAction("created");
            }

            return true;
        }

        /// <summary>
        /// Runs the entry hook of the tab just selected. Other tabs have no hook. Any exception
        /// from a hook is shown and not rethrown, so navigation is not undone.
        /// </summary>
        private void OnSwitchNextTab(TabItem actualTab)
        {
            try
            {
                if (actualTab == ReportsTab)
                    ReportsTab_OnSelect();
                else if (actualTab == InstallationTab)
                    InstallationTab_OnSelect();
                else if (actualTab == FinishTab)
                    FinishTab_OnSelect();
            }
            catch (Exception ex)
            {
                ErrorException(ex.Message, ex.StackTrace, "in method OnSwitchNextTab");
            }
        }
        /// <summary>
        /// After going back to any tab other than the installation tab, Install is hidden and Next
        /// is shown again.
        /// </summary>
        private void OnSwitchPrevTab(TabItem actualTab)
        {
            if (actualTab.Name != InstallationTab.Name)
            {
                InstallBt.Visibility = Visibility.Collapsed;
                NextBt.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Keeps the data source in step with the database tab. Unless the user chose a custom
        /// definition in the data source dialog, its connect string is rebuilt from DatabaseVM each
        /// time this tab opens. The type pattern skips a data source that has no definition.
        /// </summary>
        private void ReportsTab_OnSelect()
        {
            if (_canModifyDataSource && _dataSource.Item is DataSourceDefinition definition)
            {
                definition.ConnectString = DatabaseVM.ConnectionStringBuilder.ConnectionString;
            }
        }

        /// <summary>
        /// Runs the action inline when already on the UI thread, and otherwise blocks on
        /// Dispatcher.Invoke until it has run. Either way the action has finished when this
        /// returns.
        /// </summary>
        private void Synchronized(Action action)
        {
            if (Application.Current.Dispatcher.CheckAccess())
                action.Invoke();
            else
                Application.Current.Dispatcher.Invoke(action);
        }

        #region IInstallerMain Members

        /// <summary>
        /// Appends a complete line to the progress log and scrolls it to the end.
        /// </summary>
        public void UpdateProgress(string log)
        {
            Synchronized(() =>
            {
                ProgressArea.AppendText(log + Environment.NewLine);
                ProgressArea.ScrollToEnd();
            });
        }
        /// <summary>
        /// Appends text with no line break. EndAction is expected to finish the line, for example
        /// "Stopping X..." followed by "ok".
        /// </summary>
        public void StartAction(string log)
        {
            Synchronized(() =>
            {
                ProgressArea.AppendText(log);
                ProgressArea.ScrollToEnd();
            });
        }
        public void EndAction(string result)
        {
            Synchronized(() =>
            {
                ProgressArea.AppendText(result + Environment.NewLine);
                ProgressArea.ScrollToEnd();
            });
        }

        #endregion
        #region GUI callbacks

        private void BrowseClientBt_OnClick(object sender, RoutedEventArgs e)
        {
            BrowseClick(ClientPathTB, false);
        }

        private void BrowseServiceBt_OnClick(object sender, RoutedEventArgs e)
        {
            BrowseClick(ServicePathTB, false);
        }

        /// <summary>
        /// Does nothing while an installation is running. Otherwise it closes the window after a
        /// Yes.
        /// </summary>
        private void CancelBt_OnClick(object sender, RoutedEventArgs e)
        {
            if (_installationRun)
                return;
            var res = new MessageBox("Are you sure you want to cancel CSBeHere installation?", Title, MessageBox.IconType.Question, MessageBox.Buttons.YesNo).Show();
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// Does nothing when no data source name is set. The dialog gets a proposed definition,
        /// which keeps the current extension and uses the database tab's connection string,
        /// together with the current data source and the flag. Only OK replaces _dataSource and the
        /// flag.
        /// </summary>
        private void DataSource_OnDoubleClick(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(DataSourceNameTB.Text))
                return;
            DataSourceDefinition def = new DataSourceDefinition()
            {
                Extension = ((DataSourceDefinition)_dataSource.Item).Extension,
                ConnectString = DatabaseVM.ConnectionStringBuilder.ConnectionString
            };
            DataSourceForm dlg = new DataSourceForm(new DataSource() { Name = DataSourceName, Item = def }, _dataSource, _canModifyDataSource);
            dlg.ShowDialog();
            if (dlg.Result == System.Windows.Forms.DialogResult.OK)
            {
                _canModifyDataSource = dlg.UseDefault;
                _dataSource = dlg.DataSource;
            }
        }

        /// <summary>
        /// Items.Refresh redraws the list so it shows the new check states.
        /// </summary>
        private void DeselectAllReportsBt_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _reports)
                item.IsChecked = false;
            ReportsList.Items.Refresh();
        }

        private void CloseBt_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Set and cleared on the UI thread by the installation thread. CancelBt_OnClick reads it.
        /// </summary>
        bool _installationRun = false;
        /// <summary>
        /// The installation runs on its own thread so the window keeps redrawing and Synchronized
        /// can marshal the progress output. Install and Prev are disabled first, and the log is
        /// cleared. If the run fails or throws, both are enabled again so the user can retry. If it
        /// succeeds, Cancel, Prev and Install are hidden and Next leads to the finish tab. The
        /// running flag is cleared in both cases.
        /// </summary>
        private void InstallBt_OnClick(object sender, RoutedEventArgs e)
        {
            new Thread(() =>
            {
                Synchronized(() =>
                {
                    _installationRun = true;
                    InstallBt.IsEnabled = false;
                    PrevBt.IsEnabled = false;
                    ProgressArea.Text = "";
                });

                bool isResult = false;
                try
                {
                    isResult = Installation();
                }
                catch (Exception ex)
                {
                    ErrorException(ex.Message, ex.StackTrace, "Installation");
                }

                if (isResult == false)
                {
                    Synchronized(() =>
                    {
                        InstallBt.IsEnabled = true;
                        PrevBt.IsEnabled = true;
                    });
                }
                else
                {
                    UpdateProgress("Installation complete");
                    Synchronized(() =>
                    {
                        InstallationLabel.Content = "Click finish to complete";
                    });
                    FinishTabVM.IsSuccessfull = true;
                    Synchronized(() =>
                    {
                        CancelBt.Visibility = Visibility.Collapsed;
                        NextBt.Visibility = Visibility.Visible;
                        PrevBt.Visibility = Visibility.Collapsed;
                        InstallBt.Visibility = Visibility.Collapsed;
                    });
                }
                Synchronized(() =>
                {
                    _installationRun = false;
                });
            }).Start();
        }

        /// <summary>
        /// A left button press anywhere the event reaches starts a window drag.
        /// </summary>
        private void MainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// The local function picks the current tab's check. Tabs with nothing to validate pass,
        /// and an unknown tab throws. The database and reports checks return false and advance the
        /// wizard later from their tasks, so this method never advances past them directly.
        /// </summary>
        private void NextBt_OnClick(object sender, RoutedEventArgs e)
        {
            bool CheckCurrentTab()
            {
                var tab = (TabItem)TabControl.SelectedItem;
                if (tab == StartTab)
                    return CheckRequirementsTab();
                if (tab == AdminTab)
                    return CheckAdminTab();
                if (tab == DatabaseTab)
                    return CheckDatabaseTab();
                if (tab == ReportsTab)
                    return CheckReportsTab();
                if (tab == IISTab)
                    return CheckIISTab();
                if (tab == ServiceTab)
                    return CheckServiceTab();
                if (tab == ClientTab)
                    return CheckClientTab();
                if (tab == InstallationTab)
                    return true;
                if (tab == LicenceTab)
                    return true;
                if (tab == FinishTab)
                    return true;
                throw new Exception("unexpected tab!");
            }

            if (CheckCurrentTab())
            {
                OnSwitchNextTab(_controller.OnNextStep());
            }
        }

        /// <summary>
        /// Going back has no validation. The controller moves first, and the buttons are then
        /// adjusted for the tab it returns.
        /// </summary>
        private void PrevBt_OnClick(object sender, RoutedEventArgs e)
        {
            var switchedTab = _controller.OnPrevStep();
            OnSwitchPrevTab(switchedTab);
        }

        private void SelectAllReportsBt_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _reports)
                item.IsChecked = true;
            ReportsList.Items.Refresh();
        }

        /// <summary>
        /// Only for local instances written as ".\NAME". It sets the report server URL to the
        /// localhost reportserver_ address followed by the text after the two-character prefix.
        /// Other instance names leave the URL unchanged.
        /// </summary>
        private void SqlServerCB_DropDownClosed(object sender, EventArgs e)
        {
            if (DatabaseVM.SelectedIntance != null && DatabaseVM.SelectedIntance.StartsWith(".\\"))
                ReportsVM.ServerURL = "http://localhost/reportserver_" + DatabaseVM.SelectedIntance.Substring(2);
        }
        #endregion

        #region controller

        /// <summary>
        /// Implemented by the caller and passed to the constructor. The window gives it the Next
        /// and Prev buttons and the tab control. It treats each step's return value as the tab
        /// selected after the move.
        /// </summary>
        public interface ISwitchTabController
        {
            TabItem OnNextStep();
            TabItem OnPrevStep();
            void SetNextControl(Button next);
            void SetPrevControl(Button prev);
            void SetTabControl(TabControl control);
        }
        #endregion
    }
}
