/*
 * Backs the WPF editor for one person record, working on the base view model's Entity Framework
 * context. The constructor queues the lookup tables as deferred queries and forces them in one
 * batch. TryGetItemForEdit then loads the person with roles, keys, duties, mails and alternate
 * numbers. Role, device, module and rights views are computed from the checked and inherited roles
 * and cached, and UpdateRoleDependencies clears or re-announces them whenever a role checkbox, the
 * team or the group changes. Edits to alternate numbers live in a separate observable list until
 * Save writes them back. Validate runs before InternalSave, which commits through the context's
 * vacation-overlap-checked save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows; using System.Windows.Controls; using System.Windows.Input;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Validation;
using GenericUI = Lantavex.UI.Generic;
using Lantavex.Base;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Csbehere.Properties; using Csbehere.Modules.PersonDutyEdit; using System.Reflection; using System.Data.Entity.Core.Metadata.Edm; using MilaLio.Utils; using System.Collections; using Z.EntityFramework.Plus; using Csbehere.Utils; using System.Collections.Specialized; using System.Text;
using System.Globalization;
using Csbehere.View.Other;
using JalnoTro;
using CSBeHereEFPlus;
using Lantavex.UI.Generic;
using Lantavex.UI.Desktop;
using Csbehere.SpecificControls;
using Csbehere.CommonControls;
using Csbehere;



namespace Csbehere.Modules.Persons
{
	/// <summary>
	/// Edit view model for a single person; CurrentItem is the tracked entity, and dbctx comes from
	/// ItemVMBase.
	/// </summary>
	public class PersonVM: ItemVMBase<JalnoTro.person>
    {


        public Csbehere.Utils.DbSetDependency<JalnoTro.team> _allTeams;
        public Csbehere.Utils.DbSetDependency<JalnoTro.persongroup> _allGroups;
		/// <summary>
		/// Created on first read and kept for the life of this view model, ordered by team name.
		/// </summary>
		public Csbehere.Utils.DbSetDependency<JalnoTro.team> AllTeams
		{
			get
			{
				return _allTeams ?? (_allTeams = new Csbehere.Utils.DbSetDependency<JalnoTro.team>(this.dbctx, teams => teams.OrderBy(t => t.name)));
			}
		}
		/// <summary>
		/// Lazily created like AllTeams, ordered by group name.
		/// </summary>
		public Csbehere.Utils.DbSetDependency<JalnoTro.persongroup> AllGroups
		{
			get
			{
				return _allGroups ?? (_allGroups = new Csbehere.Utils.DbSetDependency<JalnoTro.persongroup>(this.dbctx, groups => groups.OrderBy(pg => pg.name)));
			}
		}
        
        /// <summary>
        /// Exposes the context's Local cache, so it holds only the rows the constructor's deferred
        /// queries loaded.
        /// </summary>
        public ICollection<JalnoTro.worktimerounding> Worktimeroundings { get { return this.dbctx.worktimeroundings.Local; } }
        

		ItemsAndChecked<JalnoTro.role> _personRoles;
		/// <summary>
		/// Built once per team or group setting; CurrentItemPropertyChanged clears the cache when
		/// either changes, so inherited sources are recomputed.
		/// </summary>
		public ItemsAndChecked<JalnoTro.role> PersonRoles { get {
				if (_personRoles == null)
				{
					List<ItemAndChecked<JalnoTro.role>> itemandcheckedlist = new List<ItemAndChecked<JalnoTro.role>>();
					foreach (var task in dbctx.roles.Local.OrderBy(r => r.name))
					{
						// Each entry toggles membership of the role in CurrentItem.roles, the
						// person's directly assigned roles.
						ItemAndCheckedSource ias = new ItemAndCheckedSource(task, CurrentItem.roles);
						// A role flagged for everybody counts as inherited by every person, so it
						// gets a fixed source label.
						if (task.everybody)
						{
							ias.SourcesList.Add("Každý");
						}
						// The source text is the localized team label and the team name, e.g.
						// "Team : Sales" when the resource resolves to "Team".
						if (CurrentItem.team != null && CurrentItem.team.roles.Contains(task))
						{
							ias.SourcesList.Add(String.Format("{0} : {1}", Application.Current.FindResource("Label_team"), CurrentItem.team.name));
						}
						if (CurrentItem.persongroup != null && CurrentItem.persongroup.roles.Contains(task))
						{
							ias.SourcesList.Add(String.Format("{0} : {1}", Application.Current.FindResource("Label_persongroup"), CurrentItem.persongroup.name));
						}
						itemandcheckedlist.Add(ias);
						// Any change on an entry, including checking or unchecking it, refreshes
						// every role-derived view.
						ias.PropertyChanged += (s, e) => UpdateRoleDependencies();
					}
					_personRoles = new ItemsAndChecked<JalnoTro.role>(itemandcheckedlist);
				}
				return _personRoles; } }

 	    /// <summary>
 	    /// Roles that are either checked directly or inherited from everybody, team or group; every
 	    /// access view below is built from this set.
 	    /// </summary>
 	    public IEnumerable<JalnoTro.role> AllPersonRoles { get
 	    {
 	        return PersonRoles.Where(r => ((ItemAndCheckedSource)r).CheckedOrInherited).Select(r => r.Item); } }

    	private ICollection<JalnoTro.authentication> _authentications;
    	/// <summary>
    	/// Loaded on first read, then reloaded whenever IntervalFrom or IntervalTo changes.
    	/// </summary>
    	public ICollection<JalnoTro.authentication> Authentications { get

		{
			if (_authentications == null)
			{
				updateAuthenticationsView();
			}
			return _authentications;
		} }

		ObservableCollection<PersonAndRights> _allOtherPersonRights;
        /// <summary>
        /// Built by UpdatePeopleRights on first read and after UpdateRoleDependencies clears the
        /// cache.
        /// </summary>
        public ObservableCollection<PersonAndRights> PeopleRights
        {
            get { return _allOtherPersonRights ?? UpdatePeopleRights(); }
        }
         
        

        public IList AllCurrentPersonActivities
        {
            get
            {
                // Pairs each activity with every role that grants it, groups by activity, and
                // keeps the role with the lowest roleid; an activity granted by roles 5 and 3 is
                // shown once, with role 3.
                return AllPersonRoles.SelectMany(r => r.activities.Select(a => new { activity = a, role = r })).GroupBy(a => a.activity).Select(g => new { name = g.Key.name, role = g.MinBy(i => i.role.roleid).role }).ToList();
            }
        }
        /// <summary>
        /// Role checkbox entry that also records why the role is inherited.
        /// </summary>
        public class ItemAndCheckedSource : ItemAndChecked<JalnoTro.role>
        {
            public string Sources { get { return String.Join("\n", SourcesList);  } }
            public List<string> SourcesList { get; set; } = new List<string>();
            public ItemAndCheckedSource(JalnoTro.role item, ICollection<JalnoTro.role> InnerSet) : base(item, InnerSet)
            {
            }

            /// <summary>
            /// Reads as true when the role is inherited even if it is unchecked, but writing sets
            /// only the direct Checked flag.
            /// </summary>
            public bool CheckedOrInherited { get
                {
                    return HasInherited || Checked;
                } set
                {
                    Checked = value;
                } }
            /// <summary>
            /// Inherited exactly when at least one source label was added.
            /// </summary>
            public bool HasInherited { get { return SourcesList.Count > 0; } }
        }
        /// <summary>
        /// One other person and the roles of the current person that give rights over them, one set
        /// per relation type.
        /// </summary>
        public class PersonAndRights
        {
            public JalnoTro.person Person { get; set; }

            /// <summary>
            /// Each flag is true when its role set is non-empty, and each text lists those role
            /// names separated by commas.
            /// </summary>
            public bool CanSee { get { return CanSeeRoles.Any(); } }
            public bool CanEdit { get { return CanEditRoles.Any(); } }
            public bool CanChangePresence { get { return CanChangePresenceRoles.Any(); } }
            public bool CanChangeVacations { get { return CanChangeVacationsRoles.Any(); } }

            public string CanSeeText { get { return string.Join(", ", CanSeeRoles.Select(r => r.name)); } }
            public string CanEditText { get { return string.Join(", ", CanEditRoles.Select(r => r.name)); } }
            public string CanChangePresenceText { get { return string.Join(", ", CanChangePresenceRoles.Select(r => r.name)); } }
            public string CanChangeVacationsText { get { return string.Join(", ", CanChangeVacationsRoles.Select(r => r.name)); } }

            /// <summary>
            /// Hash sets, so a master role reached through several role links is counted once.
            /// </summary>
            public HashSet<JalnoTro.role> CanSeeRoles { get; } = new HashSet<JalnoTro.role>();
            public HashSet<JalnoTro.role> CanEditRoles { get; } = new HashSet<JalnoTro.role>();
            public HashSet<JalnoTro.role> CanChangePresenceRoles { get; } = new HashSet<JalnoTro.role>();
            public HashSet<JalnoTro.role> CanChangeVacationsRoles { get; } = new HashSet<JalnoTro.role>();
        }

        public class AccessAndRole
        {
            public string AccessDescription { get; set; }
            public JalnoTro.role role { get; set; }
        }

        public class ModuleAccessDescription
        {
            public string Name { get; set; }
            public List<AccessAndRole> AccessesAndRoles { get; set; }
        }

        public IEnumerable<ModuleAccessDescription> AllCurrentPersonModules { get {
                // Groups the role module accesses by module name, shows the module caption when
                // the name is known in Modules.Items and the raw name otherwise, then keeps one
                // role per access level; levels for which AccessLevelName returns null are
                // dropped.
                return AllPersonRoles.SelectMany(par => par.rolemoduleaccesses, (par, rm) => new { par, rm }).GroupBy(a => a.rm.modulename, a => new { role = a.rm.role, access = a.rm.accesslevel }).ToList().Select(gr => new ModuleAccessDescription()
                {
                    Name = Modules.Items.TryGetValue(gr.Key, out View m) ? m.Caption : gr.Key,
                    AccessesAndRoles = gr.GroupBy(aar => aar.access, aar => aar.role).Select(aar => new { Access = Modules.AccessLevelName(gr.Key, aar.Key), Role = aar.First() }).Where(aar => aar.Access != null).Select(aar => new AccessAndRole()
                    {
                        AccessDescription = aar.Access + ": " + aar.Role.name,
                        role = aar.Role
                    }).ToList()
                });
            } }

        private ICollection _allCurrentPersonDevices;
        /// <summary>
        /// Cached until UpdateRoleDependencies clears it; the devices reachable through the role
        /// ids, ordered by device name.
        /// </summary>
        public ICollection AllCurrentPersonDevices
        {
            get
            {
                if (_allCurrentPersonDevices == null)
                {
                    _allCurrentPersonDevices =  dbctx.GetAccessibleDevices(AllPersonRoles.Select(r => r.roleid).ToArray()).OrderBy(d => d.Key.name).ToList();
                }
                return _allCurrentPersonDevices;
            }
        }

        GenericUI.RelayCommand<Xceed.Wpf.Toolkit.DropDownButton> readAndAddPersonKey;
        /// <summary>
        /// Reads a chip in a modal dialog and attaches the matching key to this person, looking
        /// first in its own keys, then in all keys loaded locally, then in the database.
        /// </summary>
        public GenericUI.RelayCommand<Xceed.Wpf.Toolkit.DropDownButton> ReadAndAddPersonKey
        {
            get
            {
                if (readAndAddPersonKey == null)
                    readAndAddPersonKey = new GenericUI.RelayCommand<Xceed.Wpf.Toolkit.DropDownButton>(o =>
                    {
                        WaitForChip w;
                        // If the reader window cannot be created, the error text is shown and
                        // nothing else happens.
                        try
                        {
                            w = new WaitForChip() { Owner = Application.Current.MainWindow };
                        }
                        catch (Exception ea)
                        {
                            MessageBox.Show(ea.Message, "Inicializace čtečky se nezdařila");
                            return;
                        }
                        if (w.ShowDialog() == true)
                        {
                            // A key already on this person is only updated with the read data, and
                            // the user is told under which name it is registered.
                            JalnoTro.personkey pk = JalnoTro.personkey.FindPersonKeyLocal(dbctx, CurrentItem.personkeys, w.KeyTechId, w.BinaryData);
                            if (pk != null)
                            {
                                pk.PreciseInfos(w.KeyTechId, w.BinaryData);
                                MessageBox.Show("Tato osoba má už tento čip zaregistrován pod jménem " + pk.name);
                                return;
                            }
                            // A key already tracked locally but belonging to someone else is moved
                            // to this person.
                            JalnoTro.personkey pk1 = JalnoTro.personkey.FindPersonKeyLocal(dbctx, dbctx.personkeys.Local, w.KeyTechId, w.BinaryData);
                            if (pk1 != null)
                            {
                                pk1.personid = CurrentItem.personid;
                                CurrentItem.personkeys.Add(pk1);
                                pk1.PreciseInfos(w.KeyTechId, w.BinaryData);
                                KeysAdded = true;
                                return;
                            }
                            // Only when neither local search matches is the database queried; with
                            // no match a new key is created from the read data.
                            JalnoTro.personkey pk2 = JalnoTro.personkey.FindPersonKey(dbctx, dbctx.personkeys, w.KeyTechId, w.BinaryData);
                            if (pk2 == null)
                            {
                                JalnoTro.personkey newpk = new personkey() { personid = CurrentItem.personid };
                                newpk.SetData(w.KeyTechId, w.BinaryData);
                                CurrentItem.personkeys.Add(newpk);
                                KeysAdded = true;
                            }
                            else
                            {
                                pk2.personid = CurrentItem.personid;
                                CurrentItem.personkeys.Add(pk2);
                                pk2.PreciseInfos(w.KeyTechId, w.BinaryData);
                                KeysAdded = true;
                            }
                        }
                    });
                return readAndAddPersonKey;
            }
        }

        public GenericUI.RelayCommand<object> _addPersonKeyExisting;
        public GenericUI.RelayCommand<object> AddPersonKeyExisting
        {
            get
            {
                // Lets the user pick a stored key by id and moves it to this person.
                return _addPersonKeyExisting ?? (_addPersonKeyExisting = new GenericUI.RelayCommand<object>(o =>
                {
                    ChooseKeyDialog ch = new ChooseKeyDialog();
                    int personkeyid;
                    if (ch.Execute(out personkeyid))
                    {
                        JalnoTro.personkey pk = dbctx.personkeys.Find(personkeyid);
                        pk.person = this.CurrentItem;
                        CurrentItem.personkeys.Add(pk);
                        KeysAdded = true;
                    }
                }));
            }
        }

        GenericUI.RelayCommand<JalnoTro.personkey> deletePersonKey;
        public GenericUI.RelayCommand<JalnoTro.personkey> DeletePersonKey
        {
            get
            {
                // Removes the key from the person's collection only; what happens to the row on
                // save depends on the entity mapping.
                if (deletePersonKey == null)
                    deletePersonKey = new GenericUI.RelayCommand<JalnoTro.personkey>(pk => CurrentItem.personkeys.Remove(pk));
                return deletePersonKey;
            }
        }

        /// <summary>
        /// The password boxes are not bound; each command just records its box, and Validate later
        /// reads the passwords from them.
        /// </summary>
        PasswordBox passwordBox1;
        public GenericUI.RelayCommand<PasswordBox> Password1Changed
        {
            get
            {
                if (password1Changed == null)
                {
                    password1Changed = new GenericUI.RelayCommand<PasswordBox>(pb => passwordBox1 = pb);
                }return password1Changed;
            }
        }
        private GenericUI.RelayCommand<PasswordBox> password1Changed;

        PasswordBox passwordBox2;
        public GenericUI.RelayCommand<PasswordBox> Password2Changed
        {
            get
            {
                if (password2Changed == null)
                {
                    password2Changed = new GenericUI.RelayCommand<PasswordBox>(pb => passwordBox2 = pb);
                }
                return password2Changed;
            }
        }
        private GenericUI.RelayCommand<PasswordBox> password2Changed;
		

		/// <summary>
		/// Editable wrapper for one alternate number shown in the list.
		/// </summary>
		public class AlternateIDForEdit : VMBase
		{
			private string _alternateID;

			public string AlternateID
			{
				get { return _alternateID; }
				set
				{
					// Null or empty input is ignored, so clearing the text keeps the previous
					// value.
					if (!string.IsNullOrEmpty(value))
					{
						SetProperty(ref _alternateID, value);
					}
				}
			}

		}

		private GenericUI.RelayCommand<AlternateIDForEdit> _setMainExternalNrCommand;
		public GenericUI.RelayCommand<AlternateIDForEdit> SetMainExternalNrCommand
		{
			// Swaps the chosen alternate number with the main one.
			get { return _setMainExternalNrCommand ?? (_setMainExternalNrCommand = new GenericUI.RelayCommand<AlternateIDForEdit>(pan => {
				if (string.IsNullOrEmpty(pan?.AlternateID)) { return; }
				// The old main number becomes an alternate unless the list already contains it, so
				// no number is lost.
				if (!string.IsNullOrEmpty(CurrentItem.mainexternalnr) && !this.AlternateIDs.Any(ai => ai.AlternateID == CurrentItem.mainexternalnr))
				{
					AlternateIDs.Add(new AlternateIDForEdit() { AlternateID = CurrentItem.mainexternalnr });
				}
				CurrentItem.mainexternalnr = pan.AlternateID;
				AlternateIDs.Remove(pan);
				// The promoted ID is removed from the alternate-number table as well, so it is not
				// saved as both the main and an alternate number. Only this person's own rows are
				// searched.
				var dban = CurrentItem.personalternatenrs.FirstOrDefault(dban0 => dban0.alternatenr == pan.AlternateID);
				if (dban != null)
				{
					dbctx.personalternatenrs.Remove(dban);
				}
			})); }
		}


		/// <summary>
		/// Defaults to the first day of the current month.
		/// </summary>
		private DateTime? _intervalFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		public DateTime? IntervalFrom
		{
			get { return _intervalFrom; }
			set
			{
				if (_intervalFrom == value)
				{
					return;
				}
				_intervalFrom = value;
				RaisePropertyChanged("IntervalFrom");
				updateAuthenticationsView();
			}
		}

		/// <summary>
		/// Defaults to the last day of the current month: for a March date, 1 March plus one month
		/// is 1 April, minus one day is 31 March.
		/// </summary>
		private DateTime? _intervalTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1.0);
		public DateTime? IntervalTo
		{
			get
			{
				return _intervalTo;
			}
			set
			{
				if (_intervalTo == value)
				{
					return;
				}
				_intervalTo = value;
				RaisePropertyChanged("IntervalTo");
				updateAuthenticationsView();
			}
		}

		/// <summary>
		/// A fresh command is created on every read.
		/// </summary>
		public GenericUI.RelayCommand<JalnoTro.personduty> DeletePersonDuty
		{
			get
			{
				return new GenericUI.RelayCommand<JalnoTro.personduty>(pd =>
				{
					// Refuses to delete a duty that has vacations or authentications linked to it;
					// otherwise the entity is marked for deletion.
					if (pd.vacations.Any())
					{
						MessageBox.Show("Nelze smazat úvazek ke kterému jsou přiřazeny dovolené.");
					}
					else if (dbctx.authentications.Any(a => a.persondutyid.HasValue && a.persondutyid.Value == pd.persondutyid))
					{
						MessageBox.Show("Nelze smazat úvazek, neboť jsou na něj navázány průchody.");
					}
					else
					{
						dbctx.personduties.Remove(pd);
					}
				});
			}
		}


		/// <summary>
		/// Edits a copy, so a cancelled dialog leaves the original duty untouched.
		/// </summary>
		public GenericUI.RelayCommand<JalnoTro.personduty> EditPersonDuty
		{
			get
			{
				return new GenericUI.RelayCommand<JalnoTro.personduty>(pd =>
				{
					JalnoTro.personduty tmppd = new JalnoTro.personduty();
					tmppd.AssignBaseData(pd);
					if (PersonDutyEditV.Edit(tmppd,
						dbctx.weekschedules.Local.OrderBy(ws => ws.name),
						dbctx.advancedschedules.Local.OrderBy(advs => advs.name),
						dbctx.persondutytemplates.Local.OrderBy(pdt => pdt.name)) == true)
					{
						// Only a confirmed dialog copies the edited base data back onto the
						// tracked duty.
						pd.AssignBaseData(tmppd);
					}
				});
			}
		}

		public GenericUI.RelayCommand InsertPersonDuty
		{
			get
			{
				return new GenericUI.RelayCommand(() =>
				{
					// New duties start today with 40 weekly hours and are added only if the dialog
					// is confirmed.
					JalnoTro.personduty tmppd = new JalnoTro.personduty() { fromdate = DateTime.Today, weekhours = new decimal(40) };
					if (PersonDutyEditV.Edit(tmppd,
						dbctx.weekschedules.Local.OrderBy(ws => ws.name),
						dbctx.advancedschedules.Local.OrderBy(advs => advs.name),
						dbctx.persondutytemplates.Local.OrderBy(pdt => pdt.name)) == true)
					{
						this.PersonDuties.Duties.Add(tmppd);
					}
				});
			}
		}

		private PersonDutyVM _duties;

		/// <summary>
		/// Created on first read for the current person.
		/// </summary>
		public PersonDutyVM PersonDuties
		{
			get
			{
				return _duties ?? (_duties = new PersonDutyVM(CurrentItem));
			}
		}
		public override string TabTitle
		{
			get { return Csbehere.Properties.Labels.Osoba + ": " + CurrentItem.firstnamelastname; }
		}


		/// <summary>
		/// Initialised from whether the person has a rounding; afterwards it holds the user's
		/// choice.
		/// </summary>
		private bool? worktimeroundingselected;
		public bool WorktimeroundingSelected
		{
			get
			{
				if (!worktimeroundingselected.HasValue)
				{
					worktimeroundingselected = CurrentItem.worktimerounding != null;
				}
				return worktimeroundingselected.Value;
			}
			set
			{
				if (worktimeroundingselected != value)
				{
					worktimeroundingselected = value;
					// Unticking clears the rounding on the person; ticking assigns none by itself.
					if (!value)
					{
						CurrentItem.worktimerounding = null;
					}
					RaisePropertyChanged("WorktimeroundingSelected");
				}
			}
		}

		/// <summary>
		/// Set by the key commands and cleared after a successful save.
		/// </summary>
		private bool _keysAdded;
		public bool KeysAdded
		{
			get { return _keysAdded; }
			set
			{
				_keysAdded = value;
				RaisePropertyChanged("KeysAdded");
			}
		}

		/// <summary>
		/// Set by any alternate-number change or main-number change and cleared after save;
		/// InternalCanClose reads it.
		/// </summary>
		private bool _externalIDsChanged;
		public bool ExternalIDsChanged
		{
			get { return _externalIDsChanged; }
			set
			{
				_externalIDsChanged = value;
				RaisePropertyChanged("ExternalIDsChanged");
			}
		}

		/// <summary>
		/// True if any role-derived view has content; reading it evaluates each of them, including
		/// the database queries behind devices and people rights.
		/// </summary>
		public bool SomeAccess
		{
			get
			{
				return AllCurrentPersonDevices.Count > 0 || AllCurrentPersonModules.Any() || AllCurrentPersonActivities.Count > 0 || PeopleRights.Any() || Roles_SWDesktop.Any() || Roles_SWMobile.Any() || Roles_SWWWW.Any();
			}
		}

		/// <summary>
		/// Queues the lookup queries as Z.EntityFramework.Plus futures; the ToList on the last one
		/// runs the whole batch, which fills the Local caches the other members read.
		/// </summary>
		public PersonVM()
		{
			dbctx.worktimeroundings.Future();
			dbctx.weekschedules.Future();
			dbctx.advancedschedules.Future();
			dbctx.activities.Future();
			dbctx.persondutytemplates.Future();
			dbctx.teams.OrderBy(t => t.name).Future();
			dbctx.persongroups.OrderBy(pg => pg.name).Future();
			dbctx.roles.Include(r => r.activities).Include(r => r.rolemoduleaccesses).Future();
			dbctx.activitycategories.OrderBy(ac => ac.name).Future();
			dbctx.rolenoareas.Future().ToList();
			// Replaces the context log with a handler that discards every message.
			dbctx.Database.Log = _ => { };
			this.PropertyChanged += PersonVM_PropertyChanged;
		}

		/// <summary>
		/// Loads the person with all related collections used by this editor; returns null when no
		/// person has that id.
		/// </summary>
		protected override JalnoTro.person TryGetItemForEdit(JalnoTro.person item)
		{
			return dbctx.persons
				.Include(p => p.roles)
				.Include(p => p.team.roles)
				.Include(p => p.persongroup.roles)
				.IncludeOptimized(p => p.personalternatenrs)
				.IncludeOptimized(p => p.personkeys)
				.IncludeOptimized(p => p.personkeys.Select(pk => pk.personkeyassignmenthistories))
				.IncludeOptimized(p => p.personduties)
				.IncludeOptimized(p => p.personmails)
				.SingleOrDefault(p => p.personid == item.personid);
		}

		private ObservableCollection<AlternateIDForEdit> _alternateIDs;
		public ObservableCollection<AlternateIDForEdit> AlternateIDs
		{
			get { return this._alternateIDs; }
			set
			{
				if (this._alternateIDs != value)
				{
					this._alternateIDs = value;
					this.RaisePropertyChanged("AlternateIDs");
				}
			}
		}

		/// <summary>
		/// On each new CurrentItem, rebuilds the alternate number list from the stored rows and
		/// subscribes to it, so later edits set ExternalIDsChanged.
		/// </summary>
		void PersonVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentItem")
			{
				this.AlternateIDs = new ObservableCollection<AlternateIDForEdit>(CurrentItem.personalternatenrs.Select(pan => new AlternateIDForEdit() { AlternateID = pan.alternatenr }));
				foreach (var ei in this.AlternateIDs)
				{
					ei.PropertyChanged += ExID_PropertyChanged;
				}
				this.AlternateIDs.CollectionChanged += this.PersonVM_CollectionChanged;
			}
		}

		/// <summary>
		/// Any add, remove or replace marks the IDs as changed; added items also get the property
		/// handler, so later text edits are tracked.
		/// </summary>
		void PersonVM_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this.ExternalIDsChanged = true;
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (var ei in e.NewItems.OfType<AlternateIDForEdit>())
				{
					ei.PropertyChanged += ExID_PropertyChanged;
				}
			}
		}

		void ExID_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.ExternalIDsChanged = true;
		}

		/// <summary>
		/// A team or group change drops the cached role list, because the inherited sources depend
		/// on them.
		/// </summary>
		protected override void CurrentItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "team":
				case "persongroup":
					_personRoles = null;
					RaisePropertyChanged("PersonRoles");
					UpdateRoleDependencies();
					break;
				case "mainexternalnr":
					this.ExternalIDsChanged = true;
					break;
				default:
					break;
			}
			// The base handler still runs for every property.
			base.CurrentItemPropertyChanged(sender, e);
		}

		
		private VacationEditVM _vacations;
		public VacationEditVM Vacations
		{
			// Created on first read for the current person; the false argument is passed to
			// VacationEditVM as given.
			get { return (_vacations ?? (_vacations = new VacationEditVM(this.CurrentItem, dbctx, false))); }
		}

		/// <summary>
		/// Checks run in order and the first failure shows a message and returns false; some steps
		/// also write to the person.
		/// </summary>
		protected override bool Validate()
		{
			// Duties marked deleted in the change tracker must have no authentications in the
			// database.
			var deletedduties = dbctx.ChangeTracker.Entries<personduty>().Where(e => e.State == EntityState.Deleted).Select(e => e.Entity.persondutyid).ToList();
			if (dbctx.authentications.Any(a => a.persondutyid.HasValue && deletedduties.Contains(a.persondutyid.Value)))
			{
				MessageBox.Show(Csbehere.Properties.Labels.NelzeSmazatUvazek_MaPruchody);
				return false;
			}

			if (!base.Validate())
			{
				return false;
			}
			// Null names are turned into empty strings before saving.
			if (CurrentItem.firstname == null)
			{
				CurrentItem.firstname = String.Empty;
			}
			if (CurrentItem.lastname == null)
			{
				CurrentItem.lastname = String.Empty;
			};
			// With login enabled the nick must be set and not used by another person.
			if (LoginToSystem)
			{
				if (String.IsNullOrEmpty(CurrentItem.nick))
				{
					MessageBox.Show(Csbehere.Properties.Labels.ZadejteLogin);
					return false;
				}
				if (dbctx.persons.Any(p => p.nick == CurrentItem.nick && p.personid != CurrentItem.personid))
				{
					MessageBox.Show(Csbehere.Properties.Labels.TentoLoginSePouziva);
					return false;
				}
				// With both boxes known, the passwords must match and the hash is set from them.
				if (passwordBox1 != null && passwordBox2 != null)
				{
					if (passwordBox1.Password != passwordBox2.Password)
					{
						MessageBox.Show(Csbehere.Properties.Labels.HeslaRuzna);
						return false;
					}
					CurrentItem.SetPassword(passwordBox1.Password);
				}
				else if (passwordBox1 == null && passwordBox2 == null)
				{
					// With neither box known, only a new person is rejected, since an existing one
					// keeps its stored password.
					if (dbctx.Entry(CurrentItem).State == EntityState.Added)
					{
						MessageBox.Show(Csbehere.Properties.Labels.NezadanoHeslo);
						return false;
					}
					else if (dbctx.Entry(CurrentItem).State != EntityState.Modified && dbctx.Entry(CurrentItem).State != EntityState.Unchanged)
					{
						throw new InvalidOperationException("State is neither modified nor eunganged");
					}
				}
				else
				{
					// Only one box known means just one password was entered.
					MessageBox.Show(Csbehere.Properties.Labels.NezadanaObeHesla);
					return false;
				}
			}
			else
			{
				// Without login the nick, hash and salt are cleared.
				CurrentItem.nick = "";
				CurrentItem.passwordhash = new byte[0];
				CurrentItem.passwordsalt = "";
			}

			// The main external number and the personal number must each be unused by any other
			// person.
			if (CurrentItem.mainexternalnr != null)
			{
				var persons = dbctx.persons.Where(p => p.mainexternalnr == CurrentItem.mainexternalnr && p.personid != CurrentItem.personid).ToList();
				if (persons.Any())
				{
					MessageBox.Show(String.Format(Csbehere.Properties.Labels.ExtIDJizPouziva, CurrentItem.mainexternalnr, persons.First().firstnamelastname));
					return false;
				}
			}

			if (CurrentItem.personalnr != null)
			{
				var persons = dbctx.persons.Where(p => p.personalnr == CurrentItem.personalnr && p.personid != CurrentItem.personid).ToList();
				if (persons.Any())
				{
					MessageBox.Show(String.Format(Csbehere.Properties.Labels.OsCislo0JizPouziva1, CurrentItem.personalnr, persons.First().firstnamelastname));
					return false;
				}
			}

			// A team that requires a group makes the group mandatory.
			if ((CurrentItem.team?.requiresgroup ?? false) && CurrentItem.persongroup == null)
			{
				MessageBox.Show(String.Format(Csbehere.Properties.Labels.Pole0JePovinne, Application.Current.FindResource("Label_persongroup")));
				return false;
			}

			// The first invalid notification mail is reported; a null mail is shown with a
			// placeholder text.
			var invalidemail = CurrentItem.personmails.FirstOrDefault(pm => !JalnoTro.personmail.ValidateEmailAdress(pm.mail));
			if (invalidemail != null)
			{
				MessageBox.Show(string.Format(Csbehere.Properties.Labels.Email0ProUpozorneniNeplatny, invalidemail.mail ?? Csbehere.Properties.Labels.Nezadano));
				return false;
			}

			// Alternate numbers are not accepted without a main number.
			if (string.IsNullOrEmpty(CurrentItem.mainexternalnr) && this.AlternateIDs.Any())
			{
				MessageBox.Show(Csbehere.Properties.Labels.VarovaniNeniHlavniIKdyzJsouVedlejsi);
				return false;
			}


			return true;
		}

		/// <summary>
		/// Passes the base state through, but an accepted close becomes JustHide while
		/// alternate-number changes are pending.
		/// </summary>
		public override CanCloseState InternalCanClose()
		{
			var basecanclose = base.InternalCanClose();
			switch (basecanclose)
			{
				case CanCloseState.Accepted:
					if (ExternalIDsChanged)
					{
						return CanCloseState.JustHide;
					}
					else
					{
						return CanCloseState.Accepted;
					}
				case CanCloseState.JustHide:
					return CanCloseState.JustHide;
				case CanCloseState.Cancelled:
					return CanCloseState.Cancelled;
				default:
					// Any other state value is treated as an error.
					throw new ApplicationException("wrong base canclose state!");
			}
		}

		/// <summary>
		/// Writes the edited alternate number list back into the entity before the base save.
		/// </summary>
		protected override bool Save()
		{
			// Rows whose number is no longer in the list are removed; ToList lets the loop remove
			// from the collection it reads.
			foreach (var pan in this.CurrentItem.personalternatenrs.ToList())
			{
				if (!this._alternateIDs.Any(ai => pan.alternatenr == ai.AlternateID))
				{
					dbctx.personalternatenrs.Remove(pan);
				}
			}
			// Numbers in the list without a row get a new row; comparison is by exact string.
			foreach (var exid in _alternateIDs)
			{
				if (!CurrentItem.personalternatenrs.Any(pan => pan.alternatenr == exid.AlternateID))
				{
					CurrentItem.personalternatenrs.Add(new personalternatenr() { alternatenr = exid.AlternateID });
				}
			}

			// After a successful save all change flags are reset.
			if (base.Save())
			{
				this.PersonRoles.ItemChangedFlag = false;
				this.Vacations.ItemChangedFlag = false;
				this.PersonDuties.ItemChangedFlag = false;
				this.KeysAdded = false;
				this.ExternalIDsChanged = false;

				// Each key's assignment history is reloaded and AssignedOn is raised, so the view
				// shows values as stored.
				foreach (var task in CurrentItem.personkeys)
				{
					dbctx.Entry(task).Collection(pke => pke.personkeyassignmenthistories).Load();
					task.RaisePropertyChanged("AssignedOn");
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Reports all entity validation errors together, one message per line, and saves nothing
		/// if there are any.
		/// </summary>
		protected override bool InternalSave()
		{
			var erros = dbctx.GetValidationErrors();
			if (erros.Any())
			{
				MessageBox.Show(String.Join(Environment.NewLine, erros.SelectMany(e => e.ValidationErrors).Select(ve => ve.ErrorMessage)));
				return false;
			}
			// The chosen notification persons are written to the person's settings before the
			// save.
			JalnoTro.PersonSettingsSetter psetters = new JalnoTro.PersonSettingsSetter(dbctx, CurrentItem.personid, "NotificationPersons");
			psetters.SetPersons(this.NotificationPersons.Select(cp => (int?)cp.personid).ToArray());
			// A false result is shown as a vacation overlap error.
			if (dbctx.SaveChangesWithoutValidationAndWithVacationOverlapCheck())
			{
				return true;
			}
			else
			{
				MessageBox.Show(Csbehere.Properties.Labels.NelzeUlozitDovolenouPrekryv, Csbehere.Properties.Labels.ChybaUkladaniDovolenych);
				return false;
			}
		}

		private void updateAuthenticationsView()
		{
			// Only non-deleted authentications of this person, newest first; the end date is moved
			// one day on, so 31 March is passed as 1 April.
			_authentications = dbctx.authentications.Where(a => a.personid == CurrentItem.personid && a.deletedwtc == null).AuthenticationsFilterElletra(this._intervalFrom, this._intervalTo.HasValue ? (DateTime?)this._intervalTo.Value.AddDays(1.0) : null).OrderByDescending(i => i.requesttime).ToList();
			RaisePropertyChanged("Authentications");
		}


		/// <summary>
		/// Builds, for each person holding a role that a role of the current person is linked to,
		/// which of the current person's roles give which rights.
		/// </summary>
		private ObservableCollection<PersonAndRights> UpdatePeopleRights()
		{
			List<int> roleids = AllPersonRoles.Select(r => r.roleid).ToList();
			// Loads the role links whose master role is one of the current person's roles, with
			// the people holding each related role, grouped by relation type.
			var lookup = dbctx.roleroles.Where(rr => roleids.Contains(rr.masterroleid)).Include(rr => rr.relatedrole.person_allroles.Select(par => par.person)).ToLookup(rr => rr.relationtype);
			var roleresult = new Dictionary<JalnoTro.person, PersonAndRights>();
			foreach (var ogroup in lookup)
			{
				foreach (var rolerole in ogroup.Distinct())
				{
					foreach (var person in rolerole.relatedrole.person_allroles.Select(pa => pa.person))
					{
						PersonAndRights par;
						// One entry per person, shared across relation types, so a person reached
						// through two links gets both rights.
						if (!roleresult.TryGetValue(person, out par))
						{
							par = new PersonAndRights() { Person = person };
							roleresult[person] = par;
						}
						// Relation types not listed here add no role, but the person still gets an
						// entry with all flags false.
						switch (ogroup.Key)
						{
							case JalnoTro.RelationType.CanSeeData:
								par.CanSeeRoles.Add(rolerole.masterrole);
								break;
							case JalnoTro.RelationType.CanEditDataExceptTarget:
								par.CanEditRoles.Add(rolerole.masterrole);
								break;
							case JalnoTro.RelationType.CanChangePresence:
								par.CanChangePresenceRoles.Add(rolerole.masterrole);
								break;
							case JalnoTro.RelationType.CanChangeVacationms:
								par.CanChangeVacationsRoles.Add(rolerole.masterrole);
								break;
						}
					}
				}
			}
			// The result is cached until UpdateRoleDependencies clears it.
			this._allOtherPersonRights = new ObservableCollection<PersonAndRights>(roleresult.Values);
			return this._allOtherPersonRights;
		}

		private bool? _logintosystem;
		public bool LoginToSystem
		{
			get
			{
				// Derived from the nick on first read: any non-empty nick means login is enabled.
				return _logintosystem ?? (this._logintosystem = CurrentItem.nick != null && CurrentItem.nick != "").Value;
			}
			set
			{
				// Enabling login proposes a nick; disabling it clears the nick.
				if (value != _logintosystem)
				{
					_logintosystem = value;
					if (value == true)
					{
						// Keeps only the uppercase letters of first name plus last name, so
						// spaces, digits and punctuation are dropped; "Jan" and "Novak" give
						// "JANNOVAK".
						string basenick = new String((string.Concat(CurrentItem.firstname, CurrentItem.lastname).Normalize().ToUpper()).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.UppercaseLetter).ToArray());
						// The letters are encoded with ISO-8859-8 and the bytes read back as
						// ASCII, so the nick holds ASCII characters only.
						byte[] tempBytes = Encoding.GetEncoding("ISO-8859-8").GetBytes(basenick);
						basenick = Encoding.ASCII.GetString(tempBytes);
						// Takes the suffix after the base of every nick that starts with it; an
						// empty suffix counts as 0 and non-numeric ones are skipped, e.g.
						// "JANNOVAK", "JANNOVAK2", "JANNOVAKX" give 0 and 2.
						var nums = dbctx.persons.Where(p => p.nick.StartsWith(basenick)).Select(p => p.nick.Substring(basenick.Length)).ToList().Select(num =>
						{
							if (num.Length == 0)
							{
								return Tuple.Create(0, true);
							}
							int val;
							bool result = int.TryParse(num, out val);
							return Tuple.Create(val, result);
						}).Where(t => t.Item2).Select(t => t.Item1);
						// The proposal is one above the highest suffix, here "JANNOVAK3"; with no
						// match the base alone is used.
						if (nums.Any())
						{
							CurrentItem.nick = basenick + (nums.Max() + 1).ToString();
						}
						else
						{
							CurrentItem.nick = basenick;
						}
					}
					else
					{
						CurrentItem.nick = "";
					}
					RaisePropertyChanged("LoginToSystem");
				}
			}
		}

		protected override void CreateContextButtons(List<Lantavex.UI.Desktop.ButtonData> list)
		{
			base.CreateContextButtons(list);
			// Adds the "save and new" button right after the save-and-close button; if that button
			// is missing, FindIndex gives -1 and the new button goes first.
			list.Insert(list.FindIndex(bd => bd.Command == this.SaveAndCloseCommand) + 1, new ButtonData() { Command = this.SaveAddAnotherItem, Key = Key.N, Label = Csbehere.Properties.Labels.UlozitANovy, Drawing = (Drawing)Application.Current.FindResource("DG_New"), Modifiers = ModifierKeys.Control, IsVisible = IsNew });
		}

        /// <summary>
        /// Names of the effective roles that grant each kind of software access.
        /// </summary>
        public IEnumerable<string> Roles_SWDesktop { get { return AllPersonRoles.Where(r => r.swaccess_desktop).Select(r => r.name).ToList(); } }
        public IEnumerable<string> Roles_SWMobile { get { return AllPersonRoles.Where(r => r.swaccess_mobile).Select(r => r.name).ToList(); } }
        public IEnumerable<string> Roles_SWWWW { get { return AllPersonRoles.Where(r => r.swaccess_www).Select(r => r.name).ToList(); } }




        public SuppressableObservableCollection<JalnoTro.person> NotificationPersons { get; set; }

		/// <summary>
		/// After the base sets the item, the notification persons are loaded from the person's
		/// settings and announced.
		/// </summary>
		protected override void DoSetCurrentItem(JalnoTro.person value)
		{
			base.DoSetCurrentItem(value);
			NotificationPersons = new SuppressableObservableCollection<JalnoTro.person>(CSBeHereFutures.PersonSettingsPersonList(dbctx, CurrentItem.personid, "NotificationPersons").Immediate_Empty());
			RaisePropertyChanged("NotificationPersons");
		}

		/// <summary>
		/// Drops the cached device and rights lists and re-announces every role-derived property so
		/// bindings reread them.
		/// </summary>
		private void UpdateRoleDependencies()
		{
			_allCurrentPersonDevices = null;
	      	RaisePropertyChanged("AllCurrentPersonDevices");
			_allOtherPersonRights = null;
			RaisePropertyChanged("PeopleRights");
			
			RaisePropertyChanged("AllCurrentPersonModules");
			RaisePropertyChanged("AllCurrentPersonActivities");
			RaisePropertyChanged("Roles_SWDesktop");
			RaisePropertyChanged("Roles_SWMobile");
			RaisePropertyChanged("Roles_SWWWW");
			RaisePropertyChanged("SomeAccess");
		}

		/// <summary>
		/// Binds one activity category to the person's standard activity for it.
		/// </summary>
		public class stdactivityhelper
		{
			public JalnoTro.activitycategory category { get; set; }
			public JalnoTro.person person { get; set; }
			public JalnoTro.activity activity
			{
				// Reads and writes the person's stdactivities by the category id.
				get { return person.stdactivities[category.actcatid]; }
				set { person.stdactivities[category.actcatid] = value; }
			}
		}

		/// <summary>
		/// One helper per locally loaded category, ordered by name.
		/// </summary>
		public IEnumerable<stdactivityhelper> ActivityCategories
		{
			get { return dbctx.activitycategories.Local.OrderBy(ac => ac.name).AsEnumerable().Select(ac => new stdactivityhelper() { category = ac, person = CurrentItem }).ToList(); }
		}

    }
}
