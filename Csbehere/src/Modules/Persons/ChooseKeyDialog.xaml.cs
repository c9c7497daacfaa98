/*
 * A modal WPF window that lists person keys, each with its most recent authentication on a chosen
 * set of devices and terminals, and returns the id of the key the user picks. The constructor
 * loads the logged-in person's saved device and terminal selection and two checkbox flags. Changes
 * to SelectedDevices or OnlyNotAssigned rerun Compute, which replaces PersonKeys with fresh
 * database results. ChooseCommand stores the picked row and sets DialogResult to true, which
 * Execute turns into the out id. SaveFilter writes the current selection back to the person's
 * settings.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Lantavex.UI.Generic;
using Csbehere.CommonControls;
using JalnoTro;
using CSBeHereEFPlus;

namespace Csbehere.Modules.Persons
{
    public partial class ChooseKeyDialog : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// One row of the list: the key, the person loaded through the key's navigation, and the
        /// latest matching authentication.
        /// </summary>
        public class PersonkeyAccess
        {
            public person person { get; set; }
            public personkey pk { get; set; }

            /// <summary>
            /// last access when key was used
            /// </summary>
            public authentication lastaccess { get; set; }
        }

        /// <summary>
        /// IsKeySelected reads this field directly, so it must stay in step with SelectedKey.
        /// </summary>
        private PersonkeyAccess _selected = null;       // EXPOSED property


        #region databinding components


        private ObservableCollection<PersonkeyAccess> _personKeys = null;
        public ObservableCollection<PersonkeyAccess> PersonKeys
        {
            get => _personKeys;
            private set
            {
                // Compute replaces the whole collection rather than editing it, so this
                // notification is what makes the bound list show new results.
                SetProperty(ref _personKeys, value);
            }
        }

        public PersonkeyAccess SelectedKey
        {
            get => _selected;
            set
            {
                // IsKeySelected has no setter of its own, so its change is announced here, and
                // only when the selection really changes.
                if (SetProperty(ref _selected, value))
                {
                    RaisePropertyChanged(nameof(IsKeySelected));
                }
            }
        }

        public bool IsKeySelected => _selected != null;

        private RelayCommand<PersonkeyAccess> _chooseCommand = null;
        /// <summary>
        /// Created on first read and cached, so bindings always get the same command instance.
        /// </summary>
        public RelayCommand<PersonkeyAccess> ChooseCommand => _chooseCommand ?? (_chooseCommand =
                new RelayCommand<PersonkeyAccess>(
                    (p) =>
                    {
                        SelectedKey = p;
                        // Setting DialogResult to true makes ShowDialog in Execute return true,
                        // which Execute then reads SelectedKey for.
                        this.DialogResult = true; //close the dialog
                        Close();
                    }));



        /// <summary>
        /// Holds device entries, terminal entries and the NoDevice marker together, and the
        /// constructor's handler reruns Compute on every add or remove.
        /// </summary>
        public ObservableCollection<authentdeviceorterminal> SelectedDevices { get; }


        private bool _onlyNotAssigned = false;
        public bool OnlyNotAssigned
        {
            get => _onlyNotAssigned;
            set
            {
                if (SetProperty(ref _onlyNotAssigned, value))
                {
                    Compute();
                }
            }
        }

        /// <summary>
        /// The second lambda lets the command run only while someone is logged in, so the
        /// LoggedPersonId.Value reads inside it have a value.
        /// </summary>
        public RelayCommand SaveFilter => new RelayCommand(
                () =>
                {
                    using (var ctx = new CsbehereDbContext())
                    {
                        var settSetter = new PersonSettingsSetter(ctx, App.LoggedPersonId.Value, SettingsName_Devices);
                        // Devices and terminals are stored as separate lists under one settings
                        // name, which is how the constructor reads them back.
                        settSetter.SetAuthentDevices(SelectedDevices.Where(sd => sd.dev != null).Select(sd => (int?)sd.dev.authentdeviceid).ToArray());
                        settSetter.SetTerminals(SelectedDevices.Where(sd => sd.ter != null).Select(sd => (int?)sd.ter.terminalid).ToArray());

                        var pers = ctx.persons.Single(p => p.personid == App.LoggedPersonId.Value);
                        // The NoDevice marker has no id, so it is kept as a checkbox flag instead.
                        pers.checkboxes[SettingsName_NoDevice] = SelectedDevices.Contains(authentdeviceorterminal.NoDevice);
                        pers.checkboxes[SettingsName_OnlyNotAssigned] = OnlyNotAssigned;

                        ctx.SaveChanges();
                        System.Windows.MessageBox.Show("Nastavení uloženo.");
                    }
                },
                () => App.LoggedPersonId.HasValue
            );

        #endregion

        /// <summary>
        /// These names are used for both loading and saving, so renaming one leaves the earlier
        /// stored settings unread.
        /// </summary>
        private const string SettingsName_Devices = "ChooseKeyDialog_Devices";
        private const string SettingsName_NoDevice = "ChooseKeyDialog_NoDevice";
        private const string SettingsName_OnlyNotAssigned = "ChooseKeyDialog_OnlyNotAssigned";

        public ChooseKeyDialog()
        {
            InitializeComponent();
            SelectedDevices = new ObservableCollection<authentdeviceorterminal>();

            if (App.LoggedPersonId.HasValue)
            {

                using (var ctx = new CsbehereDbContext())
                {
                    var futDevs = ctx.PersonSettingsAuthentDeviceList(App.LoggedPersonId, SettingsName_Devices).Future_Empty();
                    var futTers = ctx.PersonSettingsTerminalList(App.LoggedPersonId, SettingsName_Devices).Future_Empty();
                    var futCheckBoxes = ctx.PreparePersonCheckboxes(App.LoggedPersonId, SettingsName_NoDevice, SettingsName_OnlyNotAssigned);
                    foreach (var dev in futDevs.Value())
                        SelectedDevices.Add(new authentdeviceorterminal(dev));
                    foreach (var ter in futTers.Value())
                        SelectedDevices.Add(new authentdeviceorterminal(ter));
                    // Comparing with true treats a missing or null flag as unchecked.
                    if (futCheckBoxes[SettingsName_NoDevice] == true)
                        SelectedDevices.Add(authentdeviceorterminal.NoDevice);

                    // Assigns the field rather than the property, so no Compute runs here; the
                    // single Compute call below covers it.
                    this._onlyNotAssigned = futCheckBoxes[SettingsName_OnlyNotAssigned] == true;
                }
            }

            // Attached only after loading, so the Add calls above do not each start a query.
            SelectedDevices.CollectionChanged += (s, e) =>
            {
                Compute();
            };

            Compute();
            this.DataContext = this;

            MaxHeight = SystemParameters.WorkArea.Height * 0.9;     // max 90 % of working area
            MaxWidth = SystemParameters.WorkArea.Width * 0.8;     // max 80 % of working area
        }

        /// <summary>
        /// Checks if a property already matches a desired value.  Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals also handles null on either side, so assigning null to a null property
            // raises no event.
            if (object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        /// <summary>
        /// Lists the keys (only the unassigned ones with OnlyNotAssigned), each with its last
        /// passage on one of the selected devices, the most recently used first.
        /// </summary>
        private void Compute()
        {
            // Selections are copied into local lists and bools so the LINQ to Entities query below
            // works on plain values.
            var devids = SelectedDevices.Where(sd => sd.dev != null).Select(sd => sd.dev.authentdeviceid).ToList();
            var terids = SelectedDevices.Where(sd => sd.ter != null).Select(sd => sd.ter.terminalid).ToList();
            bool nodevice = SelectedDevices.Contains(authentdeviceorterminal.NoDevice);
            bool onlynotassigned = OnlyNotAssigned;
            using (var ctx = new CsbehereDbContext())
            {
                // Still only a query here: an authentication matches if it has neither a device
                // nor a terminal button and NoDevice is selected, or its device is selected, or
                // its button belongs to a selected terminal.
                var auths = ctx.authentications.Where(a =>
                    (a.authentdeviceid == null && a.terminalbuttonid == null && nodevice)
                    || (a.authentdeviceid != null && devids.Contains(a.authentdeviceid.Value))
                    || (a.terminalbuttonid != null && terids.Contains(a.terminal_buttons.terminalid)));
                // The latest access per key is found in the query, but the final sort runs in
                // memory after ToList, where a null lastaccess sorts lowest. For example, keys
                // last used at 10:00, at 9:00 and never come out in that order.
                PersonKeys = new ObservableCollection<PersonkeyAccess>(ctx.personkeys
                    .Where(pk => !onlynotassigned || pk.personid == null)
                    .Select(pk => new PersonkeyAccess
                    {
                        pk = pk,
                        person = pk.person,
                        lastaccess = auths.Where(a => a.personkeyid == pk.personkeyid).OrderByDescending(a => a.requesttime).FirstOrDefault()
                    })
                    .ToList()
                    .OrderByDescending(pka => pka.lastaccess?.requesttime));
            }
        }

        /// <summary>
        /// Shows the window modally and blocks until it closes.
        /// </summary>
        public bool Execute(out int perskeyid)
        {
            // DialogResult is set when the dialog closes - or is cancelled
            if (this.ShowDialog() == true)
            {
                // ChooseCommand assigns SelectedKey before it sets DialogResult, so a true result
                // comes with a selected row.
                perskeyid = this.SelectedKey.pk.personkeyid;        // return value
                return true;
            }
            else
            {
                // if canceled
                perskeyid = -1;
                // Returning false with -1 covers every close that is not a choice, such as the
                // window being closed or cancelled.
                return false;
            }
        }
    }
}
