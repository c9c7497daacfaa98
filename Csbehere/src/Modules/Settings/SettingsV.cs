/*
 * Provides the per-user settings screen, in which SettingsV edits the logged-in person through
 * SettingsVM. The view model holds two local application settings, the person's favourite modules
 * and their favourite door controllers. Favourite modules are offered only from the modules the
 * person has access records for. Ticking or unticking one is mirrored into the person's
 * personmodulefavourites by a CollectionChanged handler. Controller favourites come from the
 * person's roles that may open a door. After a successful save, the local settings are persisted
 * and a refresh message is broadcast.
 */
using JalnoTro;
using Csbehere.Modules.Scheduling.Quartz;
using Csbehere.Properties;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Microsoft.Win32;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Quartz.Impl.Triggers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;
using Csbehere.Utils;
using static Csbehere.commoncs.Messages;

namespace Csbehere.Modules.Settings
{
    class SettingsModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        /// <summary>
        /// Fixes the registration arguments so that SettingsV can be marked with a parameterless
        /// [SettingsModuleInfo].
        /// </summary>
        public SettingsModuleInfo() : base("Favourites", TreePositions.BazovaData.Ostatni, Csbehere.Properties.Labels.UzivatelskaNastaveni, Csbehere.Modules.AccessLevelNames.Simple) { }
    }

    [SettingsModuleInfo]
    /// <summary>
    /// Interakční logika pro SettingsV.xaml
    /// </summary>
    public partial class SettingsV : UserControl
    {
        public SettingsV()
        {
            InitializeComponent();
            // The view always edits App.LoggedPerson, and the view model is initialised before it
            // becomes the DataContext, so bindings see a loaded item.
            var vm = new SettingsVM(); vm.InitEdit(App.LoggedPerson, true);
            DataContext = vm;
        }
    }

    class SettingsVM : ItemVMBase<person>
    {
        /// <summary>
        /// Seeded from the application settings when the view model is created, and written back
        /// only in Save once the entity save succeeds.
        /// </summary>
        private bool _closeWindow= Csbehere.Properties.Settings.Default.CloseNoMinimize;
        public bool CloseWindow
        {
            get { return _closeWindow; }
            set
            {
                if (_closeWindow != value)
                {
                    _closeWindow = value;
                    RaisePropertyChanged("CloseWindow");
                }
            }
        }
        private KeyBinaryDisplayType _keyBinaryDisplayMode= Csbehere.Properties.Settings.Default.KeybinaryDisplayMode;
        public KeyBinaryDisplayType KeyBinaryDisplayMode
        {
            get { return _keyBinaryDisplayMode; }
            set
            {
                // Unlike CloseWindow, this raises PropertyChanged even when the value has not
                // changed.
                _keyBinaryDisplayMode = value;
                RaisePropertyChanged("KeyBinaryDisplayMode");
            }
        }

        RelayCommand<ItemAndChecked<personmodulefavourite>> _toggleCommand;
        public RelayCommand<ItemAndChecked<personmodulefavourite>> ToggleCommand
        {
            get
            {
                return _toggleCommand ?? (_toggleCommand = new RelayCommand<ItemAndChecked<personmodulefavourite>>(
                    m =>
                      {
                          // A null parameter is ignored; otherwise the item's Checked state is
                          // inverted.
                          if (m != null) m.Checked = !m.Checked;
                      }));
            }
        }

        /// <summary>
        /// Holds the favourites currently shown as checked; its CollectionChanged handler keeps
        /// CurrentItem.personmodulefavourites in step with it.
        /// </summary>
        ObservableCollection<ModuleNameAndCaption> FavouriteModules;
        public class ModuleNameAndCaption { public string modulename { get; set; } public string modulecaption { get; set; } }
        ItemsAndChecked<ModuleNameAndCaption> _personFavourites;
        public ItemsAndChecked<ModuleNameAndCaption> PersonFavourites
        {
            get
            {
                if (_personFavourites == null)
                {
                    // The caption falls back to the module name when Modules.Items has no entry,
                    // so a module "X" without a registered view is shown as "X".
                    var allusermodules= dbctx.person_module_accesses.Where(ma=>ma.personid==CurrentItem.personid).AsEnumerable()
                        .Select(pma => new ModuleNameAndCaption() { modulename = pma.modulename, modulecaption = Modules.Items.TryGetValue(pma.modulename, out View v) ? v.Caption : pma.modulename }).ToList();
                    // ToDictionary throws if the person has two access records for the same module
                    // name.
                    var allmodulesdict= allusermodules.ToDictionary(m => m.modulename);

                    // Stored favourites for modules the person has no access record for are left
                    // out of this collection, but they are not removed from the entity.
                    FavouriteModules= new ObservableCollection<ModuleNameAndCaption>(CurrentItem.personmodulefavourites.Where(pmf => allmodulesdict.ContainsKey(pmf.modulename)).Select(pmf => allmodulesdict[pmf.modulename]));

                    FavouriteModules.CollectionChanged += (s, e) =>
                    {
                        if (e.OldItems != null)
                        {
                            foreach (ModuleNameAndCaption mnac in e.OldItems)
                            {
                                // Single requires exactly one stored favourite with that module
                                // name and throws otherwise.
                                CurrentItem.personmodulefavourites.Remove(CurrentItem.personmodulefavourites.Single(pmf => pmf.modulename == mnac.modulename));
                            }
                        }
                        if (e.NewItems != null)
                        {
                            foreach (ModuleNameAndCaption mnac in e.NewItems)
                            {
                                // Each newly checked module becomes a new favourite entity linked
                                // to the current person.
                                CurrentItem.personmodulefavourites.Add(new personmodulefavourite() { modulename = mnac.modulename, person = CurrentItem, personid = CurrentItem.personid });
                            }
                        }
                    };

                    // Built once and cached; entries are sorted by caption, and each one is paired
                    // with FavouriteModules.
                    _personFavourites = new ItemsAndChecked<ModuleNameAndCaption>(allusermodules.OrderBy(m => m.modulecaption).Select(m => new ItemAndChecked<ModuleNameAndCaption>(m, FavouriteModules)));
                }
                return _personFavourites;
            }
        }

        ItemsAndChecked<personcontrollerfavourite> _rolecontrollers;
        public ItemsAndChecked<personcontrollerfavourite> RoleControllers
        {
            get
            {
                if (_rolecontrollers == null)
                {
                    // Gathers every controller on which any of the person's roles may open a door,
                    // with duplicates across roles removed.
                    _rolecontrollers = new ItemsAndChecked<personcontrollerfavourite>(
                        CurrentItem.person_allroles.SelectMany(par => par.role.rolecontrollers.Where(rc=>rc.canOpenDoor)).Select(rc=>rc.controller).Distinct().ToList().Select(
                        c =>
                        {
                            var i = new ItemAndChecked<personcontrollerfavourite>();
                            // An existing favourite for the controller is reused; otherwise a new
                            // one is prepared with openTime 2000 and is not added to the person's
                            // collection at this point.
                            i.Item = CurrentItem.personcontrollerfavourites.SingleOrDefault(pcf => pcf.controllerid == c.controllerid);
                            if (i.Item == null)
                            {
                                i.Item = new personcontrollerfavourite(); i.Item.controller = c;
                                i.Item.person = CurrentItem;
                                i.Item.openTime = 2000;
                            }
                            i.InnerSet = CurrentItem.personcontrollerfavourites;
                            return i;
                        }
                        ).ToList());
                }
                return _rolecontrollers;
            }
        }

        public override string TabTitle => "Uživatelská nastavení";

        protected override bool Save()
        {
            if (base.Save())
            {
                // These local settings are stored only after base.Save returns true, so a failed
                // entity save leaves them unchanged.
                Csbehere.Properties.Settings.Default.CloseNoMinimize = CloseWindow;
                Csbehere.Properties.Settings.Default.KeybinaryDisplayMode = KeyBinaryDisplayMode;
                Csbehere.Properties.Settings.Default.Save();
                // Clears the favourites change flag and tells listeners to reload the current
                // person's favourites.
                PersonFavourites.ItemChangedFlag = false;
                Csbehere.Utils.Messenger<RefreshCurrentPersonFavourites>.Send(new RefreshCurrentPersonFavourites());
                return true;
            }
            return false;
        }
    }
}
