/*
 * Loads the people shown in a table view, tracks which of them may be edited, and asks a series of
 * questions before deleting any of them. When a person is logged in, only people linked to that
 * person through visiblepersons are loaded, each with its own editable flag. DeleteWarning must
 * run before RemoveItemsFromDB because it sets the three nullable Delete flags that
 * RemoveItemsFromDB reads with .Value. SelectItemsCommand writes the grid selection into
 * SelectedPeople, and the can-execute checks of the merge and mass-change buttons read that
 * selection.
 */
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.View.Other;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.Persons
{
    public class PersonsVM : TableVMBase<person, PersonV, PersonVM>
    {
        #region Private Fields



        /// <summary>
        /// Maps each loaded person to whether it may be edited or deleted. FillItems rebuilds it,
        /// and CanDelete and CanEditSpecific index it directly, so a person that is not among its
        /// keys throws KeyNotFoundException.
        /// </summary>
        private Dictionary<person, bool> Editables;
        /// <summary>
        /// These three flags stay null until DeleteWarning sets them to true or false. Reading
        /// .Value on a null flag in RemoveItemsFromDB throws InvalidOperationException.
        /// </summary>
        private bool? DeleteAuthentications = null;
        private bool? DeletePersonSettings;
        private bool? DeleteDoorOpenings;

        #endregion Private Fields

        public PersonsVM(DataGrid maingrid) : base(maingrid)
        {
        }

        #region Protected Methods

        protected override void FillItems()
        {
            // The context is disposed when this block ends, so keys and roles are included up
            // front rather than loaded later.
            using (var ctx = new CsbehereDbContext())
            {
                ctx.teams.Future(); //loaded for search
                ctx.persongroups.Future(); //loaded for search
                ctx.worktimeroundings.Future(); //loaded for search
                ctx.roles.Future(); //loaded for search

                // With nobody logged in, every person is loaded and every person is editable.
                if (App.LoggedPersonId == null)
                {
                    var items = ctx.persons
                        .IncludeOptimized(p => p.personkeys)
                        .IncludeOptimized(p => p.person_allroles)
                        .OrderBy(vb => vb.lastname)
                        .ThenBy(vb => vb.firstname);
                    Items = new ObservableCollection<person>(items);
                    Editables = Items.ToDictionary(i => i, i => true);
                }
                else
                {
                    // Only rows whose master is the logged-in person are kept. ToList materialises
                    // them once, so Items and Editables come from the same rows.
                    var items = ctx.visiblepersons
                        .IncludeOptimized(p => p.relatedperson)
                        .IncludeOptimized(p => p.relatedperson.personkeys)
                        .IncludeOptimized(p => p.relatedperson.person_allroles)
                        .Where(vb => vb.masterpersonid == App.LoggedPersonId)
                        .OrderBy(vb => vb.relatedperson.lastname)
                        .ThenBy(vb => vb.relatedperson.firstname).ToList();
                    Items = new ObservableCollection<person>(items.Select(vp => vp.relatedperson));
                    // ToDictionary needs each related person to appear only once. A second row for
                    // the same person would throw ArgumentException.
                    Editables = items.ToDictionary(vp => vp.relatedperson, vp => vp.editable);
                }
            }
        }

        protected override string GenericTitle
        {
            get { return Properties.Labels.Osoby; }
        }

        /// <summary>
        /// Runs the checks in a fixed order, and any refusal returns false at once. A person who
        /// created another person's vacation blocks the deletion outright. The other checks ask
        /// about settings lists, presence records and door openings, and then a final confirmation
        /// is shown.
        /// </summary>
        protected override bool DeleteWarning()
        {
            int[] personids = SelectedItemsTyped.Select(p => p.personid).ToArray();
            using (var ctx = new CsbehereDbContext())
            {
                //support data
                foreach (var pid in personids)
                {
                    // For example, deleting person 5 is refused if 5 created a vacation on person
                    // 7's duty. A vacation that person 5 created for their own duty does not
                    // block.
                    bool diffPerson = ctx.vacations.Any(v => v.personduty.personid != pid && pid == v.createdby);
                    if (diffPerson)
                    {
                        MessageBox.Show(string.Format(Properties.Labels.NelzeSmazatOsobuVytvorilDochazku,
                            SelectedItemsTyped.Single(p => p.personid == pid).firstnamelastname), Properties.Labels.OdstraneniUzivatele, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }

                //person settings
                var personSettingsSets = ctx.personsettingssets
                    .Where(pl => !personids.Any(pid => pid == pl.personid) &&
                            pl.personsettingspersons.Any(psp => personids.Any(pid => pid == psp.personid)))
                    .ToList();
                // The query matched only sets owned by someone outside the selection that list a
                // selected person. Sets owned by a selected person are not asked about here.
                if (personSettingsSets.Any())
                {
                    // Collects the selected people who appear in those lists. The message then
                    // shows these people, the set names and the set owners.
                    List<person> people = personSettingsSets.SelectMany(l => l.personsettingspersons)
                            .Select(psp => psp.person)
                            .Where(p => p != null && personids.Any(pid => pid == p.personid))
                            .Distinct()
                            .ToList();
                    if (MessageBox.Show(string.Format(Properties.Labels.OsobaJeVSeznamuSmazatVcetneOdkazu,
                            string.Join(", ", people.Select(i => i.firstnamelastname)),
                            string.Join(", ", personSettingsSets.Select(pss => pss.pssetname).Distinct()),
                            string.Join(", ", personSettingsSets.Select(pss => pss.person.firstnamelastname).Distinct())),
                            Properties.Labels.OdstraneniUzivatele,
                            MessageBoxButton.YesNo, MessageBoxImage.Hand) != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                    DeletePersonSettings = true;
                }
                else
                {
                    DeletePersonSettings = false;
                }

                //person presence
                if (ctx.authentications.Any(a => personids.Any(pid => pid == a.personid)) ||
                    ctx.vacations.Any(a => personids.Any(pid => pid == a.personduty.personid)))
                {
                    if (MessageBox.Show(string.Format(Properties.Labels.UzivatelMaDochazkuSmazat,
                            string.Join(", ", SelectedItemsTyped.Select(i => i.firstnamelastname))),
                            Properties.Labels.OdstraneniUzivatele,
                            MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                    DeleteAuthentications = true;
                }
                else
                {
                    DeleteAuthentications = false;
                }

                //door openings
                if (ctx.dooropenings.Any(a => personids.Any(pid => pid == a.personid)))
                {
                    if (MessageBox.Show(string.Format(Properties.Labels.UzivatelOtevrelDvereSmazat,
                            string.Join(", ", SelectedItemsTyped.Select(i => i.firstnamelastname))),
                            Properties.Labels.OdstraneniUzivatele,
                            MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                    DeleteDoorOpenings = true;
                }
                else
                {
                    DeleteDoorOpenings = false;
                }
            }

            //last big warning
            return MessageBox.Show(string.Format(Properties.Labels.OpravduOdstranitUzivatele,
                string.Join(", ", SelectedItemsTyped.Select(i => i.firstnamelastname))),
                Properties.Labels.OdstraneniUzivatele,
                MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }



        /// <summary>
        /// Deleting also needs every selected person to be editable and forbids deleting the
        /// logged-in person. With no logged-in person the id is null, so that last check never
        /// matches.
        /// </summary>
        internal override bool CanDelete
        {
            get
            {
                return base.CanDelete &&
                    SelectedItemsTyped.All(si => Editables[si]) &&
                    !SelectedItemsTyped.Any(si => si.personid == App.LoggedPersonId);
            }
        }

        /// <summary>
        /// Editing needs the per-person flag from Editables as well as the base rule.
        /// </summary>
        internal override bool CanEditSpecific(person p)
        {
            return base.CanEditSpecific(p) && Editables[p];
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Waits for a chip on the reader and reports who, if anyone, holds the matching key. If
        /// creating the dialog throws, the exception message is shown and nothing else happens.
        /// </summary>
        private void CheckKey()
        {
            WaitForChip dlg;
            try
            {
                dlg = new WaitForChip() { Owner = Application.Current.MainWindow };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Labels.InicializaceCteckyFailed);
                return;
            }
            using (dlg)
            {
                if (dlg.ShowDialog().Value) //chip readed
                {
                    using (var ctx = new CsbehereDbContext())
                    {
                        // The key is looked up by the reader's technology id and the binary data
                        // read from the chip. The three outcomes are: not found, found without a
                        // person, or found with a person.
                        var key = personkey.FindPersonKey(ctx, ctx.personkeys.Include(pk => pk.person), dlg.KeyTechId, dlg.BinaryData);
                        if (key == null)
                        {
                            MessageBox.Show(Properties.Labels.KlicNebylPouzit);
                            return;
                        }
                        else if (key.personid == null)
                        {
                            MessageBox.Show(string.Format(Properties.Labels.KlicBylPouzilAleTedNeni, key.name));
                            return;
                        }
                        else
                        {
                            // The personal number is added in parentheses only when it is not
                            // empty.
                            MessageBox.Show(string.Format(Properties.Labels.KlicVyuziva, key.name, key.person.firstnamelastname) + (string.IsNullOrEmpty(key.person.personalnr) ? string.Empty : " (" + key.person.personalnr + ")"));
                            return;
                        }
                    }
                }
            }
        }

        #endregion Private Methods



        #region Commands
        private RelayCommand<IList> _selectItemsCommand = null;
        public RelayCommand<IList> SelectItemsCommand
        {
            get
            {
                // The command is created once, on first access. It keeps only the person objects
                // from the selected grid rows.
                return _selectItemsCommand ?? (_selectItemsCommand = new RelayCommand<IList>(
                    o => SelectedPeople = o.OfType<person>().ToList())
                    );
            }
        }
        #endregion

        #region Properties
        private IEnumerable<person> _selectedPeople = null;
        public IEnumerable<person> SelectedPeople
        {
            get { return _selectedPeople; }
            set { _selectedPeople = value; OnPropertyChanged(nameof(SelectedPeople)); }
        }
        #endregion


        /// <summary>
        /// Every person in the dialog other than the chosen main person is merged into the main
        /// person. All the merge calls share one transaction, which is committed once after the
        /// loop. The table is reloaded only when the dialog returns true.
        /// </summary>
        private void MergePeople()
        {
            var dlg = new MergePersonDialog(_selectedPeople);
            if (dlg.ShowDialog() == true)
            {
                using (CsbehereDbContext ctx = new CsbehereDbContext())
                {
                    using (TransactionForNotifications t = ctx.BeginTransaction())
                    {
                        foreach (var p in dlg.Items.Where(p => p != dlg.MainPerson))
                        {
                            ctx.mergepeople(dlg.MainPerson.personid, p.personid);
                        }
                        t.Commit();
                    }
                }
                RefreshData();
            }
        }

        #region Overrides
        /// <summary>
        /// Key checking is always enabled. Merging needs the view to be writable and exactly two
        /// selected people, and mass change needs at least one. Both of these read _selectedPeople,
        /// which SelectItemsCommand fills.
        /// </summary>
        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            list.AddRange(new[]
            {
                new ButtonData()
                {
                    Command = new RelayCommand(() => CheckKey()),
                    Label=Properties.Labels.KontrolaKlice,
                    Drawing=(Drawing)Application.Current.FindResource("_143_key2DrawingGroup")
                },
                new ButtonData()
                {
                    Command = new RelayCommand(
                        () => MergePeople(), 
                        ()=>!ReadOnly && this._selectedPeople?.Count()==2),
                    Label = Properties.Labels.Sloucit,
                    Drawing = (Drawing)Application.Current.FindResource("_360_sigmaDrawingGroup"),
                    Key=System.Windows.Input.Key.F8
                },
                new ButtonData()
                {
                    Command = new RelayCommand(()=>MassChange(), ()=>!ReadOnly && this._selectedPeople?.Any()==true),
                    Label=Properties.Labels.HromadnaZmena,
                    Drawing=(Drawing)Application.Current.FindResource("_465_stackoverflowDrawingGroup")
                }
            });
        }

        /// <summary>
        /// Selects the row whose personid matches, through the base selection helper.
        /// </summary>
        public void SelectPerson(int personid)
        {
            SelectItem(p => p.personid == personid);
        }

        /// <summary>
        /// Removes dependent rows before the base class removes the people themselves. Key
        /// assignment history is kept, but its personid is set to null. The Update and Delete calls
        /// here are Z.EntityFramework.Plus batch operations that run directly in the database.
        /// Which other tables are cleared depends on the flags set in DeleteWarning.
        /// </summary>
        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<person> items)
        {
            List<int> personids = items.Select(p => p.personid).ToList();
            //clear history
            ctx.personkeyassignmenthistories.Where(pkah => personids.Any(pid => pid == pkah.personid))
                .Update(pkah => new personkeyassignmenthistory() { personid = null });

            if (DeleteAuthentications.Value)
            {
                ctx.authentications.Where(a => personids.Any(pid => pid == a.personid)).Delete();
                ctx.vacations.Where(v => personids.Any(pid => pid == v.personduty.personid)).Delete();
            }
            if (DeletePersonSettings.Value)
            {
                ctx.personsettingspersons.Where(psp => personids.Any(pid => pid == psp.personid)).Delete();
            }
            if (DeleteDoorOpenings.Value)
            {
                ctx.dooropenings.Where(a => personids.Any(pid => pid == a.personid)).Delete();
            }
            base.RemoveItemsFromDB(ctx, items);
        }

        /// <summary>
        /// The table is reloaded only when the dialog's Execute returns true for the selected
        /// people.
        /// </summary>
        private void MassChange()
        {
            var mcdlg = new MassChangeDialog();
            if (mcdlg.Execute(SelectedItemsTyped))
            {
                RefreshData();
            }
        }
        #endregion Overrides
    }
}
