using ReportService2010;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Forms;
using System.ComponentModel;

namespace Installer
{
    /// <summary>
    /// Form to setup the DataSource
    /// </summary>
    public partial class DataSourceForm : Window, INotifyPropertyChanged
    {
        private const string ADVANCED_BT_HIDE = "Hide";
        private const string ADVANCED_BT_SHOW = "Show";
        private DataSource _actualSource;
        private string _advancedBtContent;
        private List<System.Windows.Controls.Control> _advancedControls;
        private Visibility _advancedVisibility = Visibility.Collapsed;
        private string[] _credentionals = new string[] { "Integrated", "None", "Sql" };
        private ReportService2010.DataSource _defaultSource;
        private string _extension;
        private readonly string[] _extensions = new string[] { "SQL" };
        private DialogResult _result;
        private string _userName;
        private string _connectionString;
        private string _password;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Content of Advanced Button
        /// </summary>
        public string AdvancedBtContent
        {
            get => _advancedBtContent;
            set
            {
                _advancedBtContent = value;
                NotifyPropertyChanged("AdvancedBtContent");
            }
        }

        /// <summary>
        /// Current visibility of Advanced information
        /// </summary>
        public Visibility AdvancedVisibility
        {
            get => _advancedVisibility;
            set
            {
                _advancedVisibility = value;
                // No change notification; the value is pushed straight onto the six advanced
                // controls. _advancedControls is null until PrepareAdvancedControls runs, so
                // setting this earlier throws.
                AdvancedVisibility_OnChange();
            }
        }

        /// <summary>
        /// Return actual connection string without checking errors
        /// </summary>
        public string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = value;
                NotifyPropertyChanged("ConnectionString");
            }
        }

        /// <summary>
        /// Return actual extension without checking errors
        /// </summary>
        public string Extension
        {
            get => _extension;
            set
            {
                _extension = value;
                NotifyPropertyChanged("Extension");
            }
        }

        /// <summary>
        /// Readonly DataSource after accepting the form
        /// </summary>
        public DataSource DataSource => _actualSource;

        /// <summary>
        /// Actual password
        /// </summary>
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                // PasswordBox.Password cannot be bound, so the value is copied into the box by
                // hand.
                Password_OnChange();
            }
        }

        /// <summary>
        /// Result of MessageBox
        /// </summary>
        public DialogResult Result => _result;

        /// <summary>
        /// Return if check box UseDefault is checked
        /// </summary>
        public bool UseDefault
        {
            // IsChecked is bool?; an indeterminate (null) state counts as unchecked.
            get => DSUseDefault.IsChecked == true;
            set => DSUseDefault.IsChecked = value;
        }

        /// <summary>
        /// Actual user name
        /// </summary>
        public string UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                NotifyPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// DataSourceForm constructor
        /// </summary>
        /// <param name="defaultSource">Default DataSource</param>
        /// <param name="actualSource">Target DataSource</param>
        /// <param name="useDefault">Use actual or default DataSource</param>
        public DataSourceForm(DataSource defaultSource, DataSource actualSource, bool useDefault)
        {
            DataContext = this;
            // Title is copied into Headline later, because with WindowStyle None the window has no
            // title bar to show it.
            Title = defaultSource.Name;
            MouseDown += DataSourceForm_MouseDown;
            _defaultSource = defaultSource;
            _actualSource = actualSource;
            // Stays Cancel unless OK passes the checks, so closing by Cancel, Escape or any other
            // way reports Cancel.
            _result = System.Windows.Forms.DialogResult.Cancel;
            // Must run before PrepareControls, which uses the named controls. The fields above are
            // set first because PrepareControls can raise the check-box handler, which reads
            // _defaultSource.
            InitializeComponent();
            PrepareControls(useDefault);
            DataContext = this;
        }

        /// <summary>
        /// Handler of Click on AdvancedBt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvancedBt_OnClick(object sender, RoutedEventArgs e)
        {
            // The button text names the next action: "Hide" while the section is visible, "Show"
            // while it is collapsed.
            if (AdvancedVisibility == Visibility.Visible)
            {
                AdvancedVisibility = Visibility.Collapsed;
                AdvancedBtContent = ADVANCED_BT_SHOW;
            }
            else
            {
                AdvancedVisibility = Visibility.Visible;
                AdvancedBtContent = ADVANCED_BT_HIDE;
            }
        }

        /// <summary>
        /// Change visibility of Advanced controls
        /// </summary>
        private void AdvancedVisibility_OnChange()
        {
            foreach (var control in _advancedControls)
            {
                control.Visibility = AdvancedVisibility;
            }
        }

        /// <summary>
        /// Show MessageBox
        /// </summary>
        /// <param name="msg">message</param>
        private void Alert(string msg)
        {
            new MessageBox(msg).Show();
        }

        /// <summary>
        /// Handler of MouseDown action over Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSourceForm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no title bar, pressing the left button anywhere moves the window. DragMove
            // throws unless the left button is down, hence the check.
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                DragMove();
        }

        private void DSPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            System.Console.WriteLine("DSPassword.PasswordChanged fired");
        }

        /// <summary>
        /// Handle change od state of use default in check box
        /// </summary>
        /// <param name="sender">send by object</param>
        /// <param name="e">other arguments</param>
        private void DSUseDefault_OnCheckChanged(object sender, RoutedEventArgs e)
        {
            // Checking loads the default definition and locks the fields; unchecking only unlocks
            // them and keeps the values already loaded.
            if (DSUseDefault.IsChecked == true)
            {
                // Skips the update if the event arrives before the controls exist.
                if (DSConnectionString != null)
                {
                    UpdateControls(_defaultSource.Item as DataSourceDefinition);
                    SetReadOnly(true);
                }
            }
            else
            {
                SetReadOnly(false);
            }
        }

        /// <summary>
        /// Check if actual values in form doesn't represent error state
        /// </summary>
        /// <returns></returns>
        private bool CheckForm()
        {
            // Reads the TextBox; its binding updates on every keystroke, so it matches
            // ConnectionString. Null or empty fails; whitespace-only passes.
            if (string.IsNullOrEmpty(DSConnectionString.Text))
            {
                Alert("Connection string nemůže být prázdný");
                return false;
            }

            // -1 means no extension is selected.
            if (DSExtension.SelectedIndex < 0)
            {
                Alert("Vyberte Extension");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Notify property changed
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Handler of Click on OkBt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkBt_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CheckForm())
            {
                return;
            }

            // DataSource is the actual source. Its Item must be a DataSourceDefinition; it is
            // changed in place, so the caller sees the edits through its own reference. Only
            // connection string and extension are written.
            DataSourceDefinition definition = DataSource.Item as DataSourceDefinition;
            definition.ConnectString = ConnectionString;
            definition.Extension = Extension;

            // Set before Close so Result reads OK once the dialog returns.
            _result = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void Password_OnChange()
        {
            DSPassword.Password = Password;
        }

        /// <summary>
        /// Prepare all controls
        /// </summary>
        /// <param name="useDefault"></param>
        private void PrepareControls(bool useDefault)
        {
            // Order matters: the extension list must exist before UpdateControls adds to it, and
            // the advanced list before AdvancedVisibility is used.
            PrepareExtensionComboBox();
            PrepareCredentionalComboBox();
            PrepareAdvancedControls();
            Headline.Content = Title;

            if (useDefault)
            {
                UpdateControls(_defaultSource.Item as DataSourceDefinition);
            }
            else
            {
                UpdateControls(_actualSource.Item as DataSourceDefinition);
            }

            // Setting true raises Checked, which reloads the default and locks the fields again.
            // Setting false on an unchecked box raises nothing, so SetReadOnly below covers that
            // case.
            DSUseDefault.IsChecked = useDefault;
            SetReadOnly(useDefault);
        }

        /// <summary>
        /// Prepare all Advanced controls
        /// </summary>
        private void PrepareAdvancedControls()
        {
            // The section starts collapsed, so the button first reads "Show".
            AdvancedBtContent = AdvancedVisibility == Visibility.Visible ? ADVANCED_BT_HIDE : ADVANCED_BT_SHOW;
            PrepareCredentionalComboBox();
            // Capacity matches the six controls added below.
            _advancedControls = new List<System.Windows.Controls.Control>(6);
            _advancedControls.Add(DSCredentional);
            _advancedControls.Add(CredentionalLb);
            _advancedControls.Add(DSPassword);

            _advancedControls.Add(PasswordLb);
            _advancedControls.Add(DSUser);
            _advancedControls.Add(UserLb);
            // Applies the initial visibility to all six controls.
            AdvancedVisibility_OnChange();
        }

        /// <summary>
        /// Prepare the DSCredentionalCB
        /// </summary>
        private void PrepareCredentionalComboBox()
        {
            DSCredentional.ItemsSource = new HashSet<string>(_credentionals);
        }

        /// <summary>
        /// Prepare the DSExtensionCB
        /// </summary>
        private void PrepareExtensionComboBox()
        {
            // A HashSet, because UpdateControls casts ItemsSource to ISet<string> to add unknown
            // extensions; duplicates collapse to one entry.
            DSExtension.ItemsSource = new HashSet<string>(_extensions);
        }

        /// <summary>
        /// Set if another controls are readonly
        /// </summary>
        /// <param name="b">Readonly or not</param>
        private void SetReadOnly(bool b)
        {
            // Text boxes become read-only and keep their text selectable; the combo boxes and
            // password box are disabled instead.
            DSConnectionString.IsReadOnly = b;
            DSCredentional.IsEnabled = !b;
            DSExtension.IsEnabled = !b;
            DSPassword.IsEnabled = !b;
            DSUser.IsReadOnly = b;
        }

        /// <summary>
        /// Setting values of controls depending on certen Definition
        /// </summary>
        /// <param name="definition"></param>
        private void UpdateControls(DataSourceDefinition definition)
        {
            //changing values according to definiton

            ConnectionString = definition.ConnectString;

            // An extension not in the list is added so the SelectedItem binding can select it.
            // Example: items {"SQL"} and extension "OLEDB" give {"SQL", "OLEDB"}.
            if (!DSExtension.ItemsSource.Cast<string>().Any(s => s == definition.Extension))
            {
                //update exts because of unusual extension
                ((ISet<string>)DSExtension.ItemsSource).Add(definition.Extension);
                DSExtension.Items.Refresh();
            }
            // Set after the add; a value missing from the items would leave the combo box blank.
            Extension = definition.Extension;
        }
    }
}
