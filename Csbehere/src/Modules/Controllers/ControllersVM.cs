/*
 * Provides the table of controllers and the editor for one controller. ControllersVM loads the
 * controllers together with a per-controller count of wakeups from the last 24 hours, and gates
 * the open-door command by a set of controller ids fixed at construction. Deletion runs in two
 * steps: DeleteWarning asks for confirmations and records in two flags whether signals and
 * person-settings references may go, then RemoveItemsFromDB bulk-deletes dependent rows before the
 * base removes the controllers. The USB button walks a device through version, public data and
 * serial reads, lets the user edit and write the data, then stores a database row and opens its
 * detail. ControllerVM saves the controller row first and writes network data to the device only
 * when it was read and then changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using CalteTo;
using Csbehere.Dialogs;
using Lantavex.UI.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Input;
using Z.EntityFramework.Plus;
using System.Windows.Controls;

namespace Csbehere.Modules.Controllers {
    /// <summary>
    /// Controllers View Model, deriving from TableVMBase
    /// </summary>
    public class ControllersVM : TableVMBase<JalnoTro.controller, ControllerV, ControllerVM> {



        protected override string GenericTitle { get; } = "Řídicí jednotky";

        /// <summary>
        /// Controller ids that the OpenDoor command may act on; filled once in the constructor and
        /// not refreshed by FillItems.
        /// </summary>
        HashSet<int> allowedcontrollers;


        public ControllersVM(DataGrid maingrid) : base(maingrid)
        {
            using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                // With a logged-in person only the controllers returned by
                // AllowedControllersForPerson are kept, otherwise every controller id.
                if (App.LoggedPersonId.HasValue) {
                    allowedcontrollers = new HashSet<int>(ctx
                        .AllowedControllersForPerson(App.LoggedPersonId.Value)
                        .Select(c => c.controllerid)
                    );
                } else {
                    allowedcontrollers = new HashSet<int>(ctx.controllers.Select(c => c.controllerid));
                }
            }
        }

        /// <summary>
        /// Maps a controller id to its number of wakeup rows newer than 24 hours; a controller with
        /// no such rows has no entry at all.
        /// </summary>
        Dictionary<int, int> _resetsLast24 = new Dictionary<int, int>();
        public Dictionary<int, int> ResetsLast24 {
            get { return _resetsLast24; }
            // The dictionary is replaced rather than mutated, so raising the change notification
            // here is what makes bindings pick up new counts.
            private set {
                _resetsLast24 = value;
                OnPropertyChanged(nameof(ResetsLast24));
            }
        }



        /// <summary>
        /// Fills the items.
        /// </summary>
        protected override void FillItems()
        {
            using (CsbehereDbContext ctx = new CsbehereDbContext()) {

                // find resets in last 24h per controller
                DateTime limit = DateTime.Now.AddDays(-1);
                // Example: controller 3 with wakeups 2 and 30 hours ago and controller 5 with none
                // gives {3: 1}, with no key for 5.
                ResetsLast24 =
                    ctx.controllerwakeups
                    .Where(cw => cw.dt > limit)
                    .GroupBy(cw => cw.controllerid)
                    .ToDictionary(
                        a => a.Key,
                        a => a.Count()
                    );

                // The related devices and schedule are included eagerly so they are available
                // after the context is disposed at the end of the using block.
                Items = new ObservableCollection<JalnoTro.controller>(
                    ctx.controllers
                    .Include(c => c.authentdevices)
                    .Include(c => c.weekschedule)
                    .OrderBy(c => c.name)
                );
            }
        }

        /// <summary>
        /// Set by DeleteWarning and read with .Value by RemoveItemsFromDB, so DeleteWarning must
        /// run before every removal; while still null, .Value throws.
        /// </summary>
        bool? DeletePersonSettings = null;
        bool? DeleteSignals = null;

        /// <summary>
        /// Shows up to five prompts in order (authentications, signals, controller references,
        /// device references, final confirmation) and returns false at the first one the user
        /// declines. Authentications get no flag because RemoveItemsFromDB always deletes them once
        /// the user has agreed.
        /// </summary>
        protected override bool DeleteWarning() {
            using (CsbehereDbContext pm = new CsbehereDbContext()) {
                var controlleridstodelete = SelectedItemsTyped.Select(i => i.controllerid).ToList();
                // Only devices whose nullable controllerid points at one of the selected
                // controllers are collected; unassigned devices are left alone.
                var authdevidstodelete = pm.authentdevices
                    .Where(ad => ad.controllerid.HasValue && controlleridstodelete.Contains(ad.controllerid.Value))
                    .Select(i => i.authentdeviceid).ToList();
                int affectedRowsA = pm.authentications.Where(a => authdevidstodelete.Any(id => a.authentdeviceid == id)).Count();
                if (affectedRowsA > 0) {
                    // varování -> potvrzení smazání průchodů
                    if (MessageBox.Show($"Pokud odstraníte vybrané řídicí jednotky a příslušná identifikační zařízení, odstraní se i veškeré zaznamenané průchody. Opravdu chcete odstranit vybrané jednotky a zařízení včetně všech {affectedRowsA} průchodů?",
                        "Odstranění řídicích jednotek",
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) {
                        return false;
                    }
                }
                // Reset before the count so that a true from an earlier deletion does not carry
                // over when there are no signals this time.
                DeleteSignals = false;
                int affectedRowsS = pm.signals.Where(a => authdevidstodelete.Any(id => a.authentdeviceid == id)).Count();
                if (affectedRowsS > 0) {
                    if (MessageBox.Show($"Pokud odstraníte vybrané řídicí jednotky a příslušná identifikační zařízení, odstraní se i veškeré zaznamenané signalizace. Opravdu chcete odstranit vybrané jednotky a zařízení včetně všech {affectedRowsS} signalizací?",
                        "Odstranění řídicích jednotek",
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) {
                        return false;
                    }
                    DeleteSignals = true;
                }
                // Both reference prompts below set this one flag, so agreeing to either lets
                // RemoveItemsFromDB delete both kinds of person-settings references.
                DeletePersonSettings = false;
                var pscquery = pm.personsettingscontrollers.Where(psc => controlleridstodelete.Any(tid => tid == psc.controllerid));
                if (pscquery.Any()) {
                    // Controllers, settings sets and persons are each deduplicated and joined
                    // separately, so the message lists them without pairing which set belongs to
                    // which person.
                    var controllerPSCSRefs = pscquery.Select(psc => psc.controller).Distinct().ToList();
                    var pwsRefs = pscquery.Select(psad => psad.personsettingsset).Distinct().ToList();
                    var personRefs = pscquery.Select(psad => psad.personsettingsset.person).Distinct().ToList();
                    if (MessageBox.Show("Pozor, mazaná řídicí jednotka "
                            + string.Join(", ", controllerPSCSRefs.Select(i => i.name)) + " je uveden v seznamu "
                            + string.Join(", ", pwsRefs.Select(pss => pss.pssetname)) + " osoby "
                            + string.Join(", ", personRefs.Select(p => p.firstnamelastname))
                            + ".\r\nOpravdu smazat včetně těchto odkazů?",
                            "Odstranění řídicích jednotek",
                            MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes) {
                        return false;
                    }
                    DeletePersonSettings = true;
                }
                var psaquery = pm.personsettingsauthentdevices.Where(psad => authdevidstodelete.Any(adid => adid == psad.authentdeviceid));
                if (psaquery.Any()) {
                    var devicePSSRefs = psaquery.Select(psad => psad.authentdevice).Distinct().ToList();
                    var pwsRefs = psaquery.Select(psad => psad.personsettingsset).Distinct().ToList();
                    var personRefs = psaquery.Select(psad => psad.personsettingsset.person).Distinct().ToList();
                    if (MessageBox.Show("Pozor, mazané identifikační zařízení "
                            + string.Join(", ", devicePSSRefs.Select(i => i.name)) + " je uvedeno v seznamu "
                            + string.Join(", ", pwsRefs.Select(pss => pss.pssetname)) + " osoby "
                            + string.Join(", ", personRefs.Select(p => p.firstnamelastname))
                            + ".\r\nOpravdu smazat včetně těchto odkazů?",
                            "Odstranění řídicích jednotek",
                            MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes) {
                        return false;
                    }
                    DeletePersonSettings = true;
                }
            }


            // The final confirmation is asked even when no dependent rows were found; one selected
            // item names a single controller, several are joined with commas.
            if (SelectedItems.Count == 1) {
                if (MessageBox.Show("Opravdu si přejete odstranit řídicí jednotku "
                    + SelectedItemsTyped.Single().name + " včetně příslušných identifikačních zařízení?", 
                    "Odstranění řídicí jednotky", 
                    MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes) {
                    return false;
                }
            } else {
                if (MessageBox.Show("Opravdu si přejete odstranit řídicí jednotky "
                    + string.Join(", ", SelectedItemsTyped.Select(i => i.name))
                    + " včetně příslušných identifikačních zařízení?", 
                    "Odstranění řídicích jednotek", 
                    MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Delete() from Z.EntityFramework.Plus runs each bulk delete directly in the database
        /// without loading entities. Rows referring to the devices are removed first, corrupted
        /// chip readings without any prompt, then the devices themselves, and only then does the
        /// base remove the controllers.
        /// </summary>
        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<controller> items) {
            var controlleridstodelete = items.Select(i => i.controllerid).ToList();
            var authentdevidstodelete = ctx.authentdevices
                .Where(ad => ad.controllerid.HasValue && controlleridstodelete.Contains(ad.controllerid.Value))
                .Select(i => i.authentdeviceid).ToList();
            ctx.authentications.Where(a => authentdevidstodelete.Any(id => a.authentdeviceid == id)).Delete();
            ctx.corruptedchipreadings.Where(a => authentdevidstodelete.Any(id => a.authentdeviceid == id)).Delete();
            // Signals are removed only when DeleteWarning found some and the user agreed;
            // otherwise they are left in place.
            if (DeleteSignals.Value) {
                ctx.signals.Where(s => authentdevidstodelete.Any(id => s.authentdeviceid == id)).Delete();
            }
            if (DeletePersonSettings.Value) {
                ctx.personsettingscontrollers.Where(psc => controlleridstodelete.Any(tid => tid == psc.controllerid)).Delete();
                ctx.personsettingsauthentdevices.Where(psad => authentdevidstodelete.Any(adid => adid == psad.authentdeviceid)).Delete();
            }
            ctx.authentdevices.Where(a => authentdevidstodelete.Any(id => a.authentdeviceid == id)).Delete();
            base.RemoveItemsFromDB(ctx, items);
        }


        protected override void CreateContextButtons(List<Lantavex.UI.Desktop.ButtonData> list)
        {
            base.CreateContextButtons(list);

            // Each step that fails shows a message and returns, so nothing is written to the
            // device or the database before the user confirms the setup dialog.
            var newbtn = new RelayCommand<object>(async o => {
                IdentifyNewController inc = new IdentifyNewController();
                if(inc.ShowDialog() == true) {
                    byte[] serial;
                    byte version;
                    try {
                        version = await inc.GetVersion(1000);
                    } catch (CouldNotOpenPortException e) {
                        MessageBox.Show(e.Message, "Vybraný port nelze otevřít");
                        return;
                    } catch (Arduino.ArduinoReadException e) {
                        // An empty BytesSeen means the device did not answer at all; otherwise the
                        // received bytes are shown in hex as BitConverter formats them, for
                        // example "0A-FF".
                        if(e.BytesSeen.Length == 0) {
                            MessageBox.Show("Zařízení není dostupné nebo nepoužívá firmware CsBehere. ", "Zařízení nekomunikuje");
                            return;
                        }
                        MessageBox.Show("Zařízení komunikuje, ale pravděpodobně nepoužívá firmware CsBehere. Přijatá data: "
                            + BitConverter.ToString(e.BytesSeen),
                            "Zařízení nereaguje správně");
                        return;
                    }
                    // Only versions 10, 11 and 12 are accepted; the same version value is later
                    // passed to both GetPubData and SetPubData.
                    if (version != 10 && version != 11 && version != 12) {
                        MessageBox.Show($"Verze firmware zařízení nesouhlasí: aplikace využívá verze {Arduino.ArduinoInteractor.currentversion}, zatímco zařízení odpovídá verzi {version}.");
                        return;
                    }
                    Arduino.PubData pubdata;
                    try {
                        pubdata = await inc.GetPubData(version);
                    } catch (Exception e) {
                        MessageBox.Show("Zařízení přestalo komunikovat v 2. kroku (GetPubData)!" + Environment.NewLine + e.Message);
                        return;
                    }
                    pubdata.validate();
                    try {
                        serial = await inc.GetSerial();
                    } catch (Exception e) {
                        MessageBox.Show("Zařízení přestalo komunikovat v 3. kroku (GetSerial)!" + Environment.NewLine + e.Message);
                        return;
                    }
                    // The setup dialog gets the same inc instance as the reads, so it can keep
                    // talking to the opened device.
                    ControllerPublicSetup cpsetup = new ControllerPublicSetup() { Data = new PubDataVM(serial, pubdata), inc = inc };
                    if(cpsetup.ShowDialog() == true) {
                        try {
                            // Data is written to the device only when the dialog is confirmed;
                            // cancelling returns before any database row exists.
                            await inc.SetPubData(cpsetup.Data.PublicData, version);
                        } catch(Exception e) {
                            MessageBox.Show("Zápis dat selhal!" + Environment.NewLine + e.Message);
                            return;
                        }
                    } else {
                        return;
                    }

                    // A new row gets a placeholder name and the serial read from the device; the
                    // user then renames it in the detail that opens.
                    using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                        JalnoTro.controller controller = null;
                        try {
                            controller = new JalnoTro.controller() {
                                name = "Neznámé zařízení",
                                serialnr = serial
                            };
                            ctx.controllers.Add(controller);
                            // If saving fails the fallback looks for a row with this serial; if none
                            // matches, the save error is shown.
                            ctx.SaveChanges();
                        } catch (Exception e) {
                            // asi už ho nějaký jiný klient taky za tuhle dobu přidal
                            controller = ctx.controllers.SingleOrDefault(co => co.serialnr == serial);
                            if (controller == null) {
                                MessageBox.Show("Uložení řídicí jednotky selhalo!" + Environment.NewLine + e.Message);
                                return;
                            }
                        }
                        // Opens the detail of either the newly saved row or the row found by
                        // serial after a failed save.
                        if (TryOpenDetailForEdit(controller) == false) {
                            throw new ApplicationException("Cerstve zalozena ridici jednotka nemohla byt nalezena?!");
                        };
                    }
                }
            });
            // The button is labelled "USB správa" and uses the "DG_New" drawing resource looked up
            // from the application resources.
            list.Add(new Lantavex.UI.Desktop.ButtonData() { Command = newbtn, Label = "USB správa", Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_New") });
        }

        /// <summary>
        /// Opens the detail of the controller for editing; false when there is none.
        /// </summary>
        bool TryOpenDetailForEdit(controller c)
        {
            if (c == null) return false;
            OpenItem(c);
            return true;
        }

        /// <summary>
        /// Has no setter and no initializer, so it is always false.
        /// </summary>
        internal override bool CanInsert { get; }

        /// <summary>
        /// A new command object is built on every get, so its can-execute check reads
        /// App.LoggedPersonId and allowedcontrollers as they are at that moment.
        /// </summary>
        public RelayCommand<controller> OpenDoor {
            get {
                return new RelayCommand<controller>(c => {
                    OpenDoorDialog dialog = new OpenDoorDialog();
                    if (dialog.ShowDialog() == true) {
                        // The door is addressed by the controller's serial number with the
                        // duration from the dialog; a not-connected controller is reported through
                        // the callback as a message box.
                        ServerAccess.InvokeNoThrow(cbha => {
                            return cbha.OpenLantavexDoor_HandleControllerNotConnected(c.serialnr, dialog.OpenFor, e => { MessageBox.Show(e); });
                        });
                    }
                },
                c => {
                    // Executable for any selected controller when no person is logged in, otherwise
                    // only for one whose id was allowed when the view model was built.
                    return c != null && (!App.LoggedPersonId.HasValue || allowedcontrollers.Contains(c.controllerid));
                });
            }
        }

        /// <summary>
        /// Has no can-execute check; the table is reloaded only when the clone dialog reports
        /// success.
        /// </summary>
        public RelayCommand<controller> SetByOtherController {
            get {
                return new RelayCommand<controller>(c => {
                    CloneControllerV dialog = new CloneControllerV();
                    if (dialog.Execute(c.controllerid)) {
                        FillItems();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Edits one controller: its name, notifications and the week schedule its door is open by;
    /// the network data is edited through PubDataVM.
    /// </summary>
    public class ControllerVM : ItemVMBase<controller>
    {
        /// <summary>
        /// The tab title is built from the current controller's name each time it is read.
        /// </summary>
        public override string TabTitle { get { return "Řídicí jednotka: " + CurrentItem.name; } }

        public ControllerVM()
        {
            // Uses the base class context dbctx; every week schedule, sorted by name, is loaded
            // once per view model for choosing the door schedule.
            AllWeekSchedules = dbctx.weekschedules.OrderBy(w => w.name).ToList();
        }

        public List<weekschedule> AllWeekSchedules { get; }

        /// <summary>
        /// The controller's network and door settings, read from it through the service (Načíst).
        /// </summary>
        public PubDataVM PubData { get; private set; }

        protected override void DoSetCurrentItem(controller value)
        {
            // A fresh PubDataVM per item keeps network settings of a previously shown controller
            // from carrying over to the next one.
            PubData = new PubDataVM(value.serialnr);
            base.DoSetCurrentItem(value);
        }

        /// <summary>
        /// Only settings that were read and then changed are written to the controller.
        /// </summary>
        bool PubDataChanged => !PubData.FirstRead && PubData.IsModified;

        /// <summary>
        /// Counts unsaved network settings as changes, so the editor treats the item as modified
        /// even when the database row is unchanged.
        /// </summary>
        public override bool HasChanges => base.HasChanges || PubDataChanged;

        /// <summary>
        /// Because &amp;&amp; short-circuits, the network settings are validated only after the
        /// base validation passes.
        /// </summary>
        protected override bool Validate() => base.Validate() && PubData.Validate();

        protected override bool InternalSave()
        {
            // The database save comes first; the device is written only after it succeeds, and a
            // failed save returns false without touching the device.
            if (!base.InternalSave()) return false;
            if (PubDataChanged) PubData.BurnData();
            return true;
        }
    }
}
