/*
 * A view model for editing one role. It loads lookup tables from dbctx and turns each into a list
 * of checkable rows (ItemsAndChecked). Each row wraps an existing link entity of the current role,
 * or an unsaved placeholder, and is paired with the matching navigation collection of the role.
 * The lists are built lazily on first read and cached in fields. Handlers on the link entities
 * keep each row's Checked in step with its access type or level. Validate reads the area, device
 * and terminal-button fields directly, so it relies on their getters having run first. Save checks
 * that Checked and access values agree, syncs the role-to-role entries into CurrentItem.roleroles
 * and clears schedule fields that no longer match the access type. After a successful base save it
 * resets the change flags and drops several caches so they rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Windows;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Utils;
using MilaLio.Utils;

namespace Csbehere.Modules.Roles
{
	/// <summary>
	/// CurrentItem and dbctx, used throughout, are not declared in this class; every list below is
	/// built from whatever CurrentItem holds at the time of its first read.
	/// </summary>
	public class RoleVM : ItemVMBase<JalnoTro.role>
	{
        

        public RoleVM()
        {
            // Whenever CurrentItem is replaced by a non-null role, any property change on that
            // role's rolenoarea marks AreasChanged. If rolenoarea is null at that moment, nothing
            // is hooked here; the NoAreaAccess setter hooks a rolenoarea that it creates later.
            PropertyChanged += (s, e) => {
                if ((e.PropertyName == "CurrentItem") && CurrentItem != null)
                {
                    if(CurrentItem.rolenoarea != null)
                    CurrentItem.rolenoarea.PropertyChanged += (s2, e2) => { AreasChanged = true;}; };
            };
        }
        private RelayCommand<RoleAndCheckedRW> _writeChangedCommand;
        public RelayCommand<RoleAndCheckedRW> WriteChangedCommand
        {
            // Modify, authentication-editing and vacation-editing rights all imply visibility. If
            // any of the three sub-entries is ticked, the row's own see-role box is forced on. For
            // example, ticking only AuthenticationEditing also sets rw.Checked to true.
            get { return _writeChangedCommand ?? (_writeChangedCommand = new RelayCommand<RoleAndCheckedRW>(rw => { if (rw.Write.Checked || rw.AuthenticationEditing.Checked || rw.VacationEditing.Checked) rw.Checked = true; })); }
        }
        private RelayCommand<RoleAndCheckedRW> _readChangedCommand;
        public RelayCommand<RoleAndCheckedRW> ReadChangedCommand
        {
            // This is the inverse of WriteChangedCommand. Unticking the see-role box clears all
            // three dependent rights, so the two commands together keep a dependent right from
            // staying checked without visibility.
            get { return _readChangedCommand ?? (_readChangedCommand = new RelayCommand<RoleAndCheckedRW>(rw =>
                {
                    if (!rw.Checked)
                    {
                        rw.Write.Checked = false;
                        rw.AuthenticationEditing.Checked = false;
                        rw.VacationEditing.Checked = false;
                    }
                })); }
        }
        private RelayCommand<rolemoduleaccess> _modifysubitems;
        public RelayCommand<rolemoduleaccess> ModifySubItems
        {
            // The command only forwards the row's rolemoduleaccess to DoModifySubItems, which
            // opens the dialog and rebuilds RoleModules on OK.
            get { return _modifysubitems ?? (_modifysubitems = new RelayCommand<rolemoduleaccess>(rma => DoModifySubItems(rma))); }
        }
        private ItemsAndChecked<rolerole> _roleRoles2;
        public ItemsAndChecked<rolerole> RoleRoles2
        {
            get
            {
                // One RoleAndCheckedRW row is built per role in dbctx.roles, and the current role
                // itself is not filtered out. For each related role, the four relation types are
                // looked up separately in CurrentItem.roleroles. Any type that is missing gets an
                // unsaved placeholder rolerole with master and related ids already filled in.
                // Placeholders are not added to roleroles here; Save adds or removes each entry
                // according to its Checked state.
                if (this._roleRoles2 == null)
                {
                    List<ItemAndChecked<rolerole>> list = new List<ItemAndChecked<rolerole>>();
                    foreach (var r in dbctx.roles)
                    {
                        // FirstOrDefault means that if several roleroles share the same related
                        // role and relation type, only the first one is bound to the row.
                        var rrFirstRole = CurrentItem.roleroles.FirstOrDefault(i => i.relatedroleid == r.roleid && i.relationtype == RelationType.CanSeeRole);
                        var rrCanModify = CurrentItem.roleroles.FirstOrDefault(i => i.relatedroleid == r.roleid && i.relationtype == RelationType.CanModifyRole);
                        var rrCanAddAuthentication = CurrentItem.roleroles.FirstOrDefault(i => i.relatedroleid == r.roleid && i.relationtype == RelationType.CanAddAuthenticationToPerson);
                        var rrCanSimulateVacation = CurrentItem.roleroles.FirstOrDefault(i => i.relatedroleid == r.roleid && i.relationtype == RelationType.CanSimulateVacationForPerson);

                        list.Add(new RoleAndCheckedRW()
                        {
                            Item = rrFirstRole ??  new rolerole()
                                {
                                    masterroleid = this.CurrentItem.roleid,
                                    relatedroleid = r.roleid,
                                    relatedrole = r,
                                    relationtype = RelationType.CanSeeRole
                                },
                            InnerSet = this.CurrentItem.roleroles,
                            Write = new ItemAndChecked<rolerole>()
                                {
                                    Item = rrCanModify ?? new rolerole()
                                            {
                                                masterroleid = this.CurrentItem.roleid,
                                                relatedroleid = r.roleid,
                                                relatedrole = r,
                                                relationtype = RelationType.CanModifyRole
                                            },
                                    InnerSet = this.CurrentItem.roleroles
                                },
                            AuthenticationEditing = new ItemAndChecked<rolerole>()
                                {
                                    Item = rrCanAddAuthentication ??new rolerole()
                                        {
                                            masterroleid = this.CurrentItem.roleid,
                                            relatedroleid = r.roleid,
                                            relatedrole = r,
                                            relationtype = RelationType.CanAddAuthenticationToPerson
                                        },
                                    InnerSet = this.CurrentItem.roleroles
                                },
                            VacationEditing = new ItemAndChecked<rolerole>()
                                {
                                    Item = rrCanSimulateVacation ??new rolerole()
                                    {
                                        masterroleid = this.CurrentItem.roleid,
                                        relatedroleid = r.roleid,
                                        relatedrole = r,
                                        relationtype = RelationType.CanSimulateVacationForPerson
                                    },
                                    InnerSet = this.CurrentItem.roleroles
                                }
                        });
                    }
                    // The result is cached, so roles added to the database after the first read do
                    // not appear until _roleRoles2 is reset.
                    this._roleRoles2 = new ItemsAndChecked<rolerole>(list);
                }
                return this._roleRoles2;
            }
        }

        private ItemsAndChecked<person> _rolepeople;
        public ItemsAndChecked<person> RolePeople
		{
			get
			{
                // One row is built per person, with each person's team eagerly loaded. Each row's
                // PropertyChanged feeds roleAllPeopleChanged, so ticking or unticking a person
                // invalidates the RoleAllPeople summary.
                if (this._rolepeople == null)
				{
					List<ItemAndChecked<person>> list = new List<ItemAndChecked<person>>();
                    foreach (var p in dbctx.persons.Include(p => p.team).ToList())
					{
						ItemAndChecked<person> item = new ItemAndChecked<person>
						{
							Item = p,
							InnerSet = CurrentItem.persons
						};
						item.PropertyChanged += roleAllPeopleChanged;
						list.Add(item);
					}
					_rolepeople = new ItemsAndChecked<person>(list);
				}
                return _rolepeople;
			}
		}

		/// <summary>
		/// This builds a comma-separated list of the reasons why a person holds this role. The
		/// flags are tested in a fixed order: everybody, explicit person, team, person group. For
		/// example, with everybody false, personrole true and teamrole true for a team named A, the
		/// result is "explicitní, " followed by the team label, a space and A.
		/// </summary>
		private string allPeopleDescription(person_allroles person_Allroles)
		{
			StringBuilder sb = new StringBuilder();
		    if (person_Allroles.everybody) sb.Append(Csbehere.Properties.Labels.Kazdy_MalePismeno);
            // Each flag is compared with == true, so only a true value adds a part. The separator
            // is written only when something is already in the builder, which keeps a leading
            // comma out.
            if (person_Allroles.personrole == true)
			{
                if (sb.Length != 0) sb.Append(", ");
                sb.Append("explicitní");
			}
            if (person_Allroles.teamrole == true)
			{
                if (sb.Length != 0) sb.Append(", ");
                sb.Append(string.Format("{0} ",Application.Current.FindResource("Label_team")));
                // With no team, the ?. chain yields null and Append adds nothing, so the team
                // label is still written, followed only by its trailing space.
                sb.Append(person_Allroles?.team?.name);
			}
            if (person_Allroles.persongrouprole == true)
			{
                if (sb.Length != 0) sb.Append(", ");
                sb.Append(string.Format("{0} ", Application.Current.FindResource("Label_persongroup")));
                sb.Append(person_Allroles?.persongroup?.name);
			}
		    return sb.ToString();
		}

	    private IDictionary<person, string> _roleAllPeople;

        public IDictionary<person, string> RoleAllPeople
        {
            get
            {
                // The summary comes from the person_allroles rows of this role id, keyed by person
                // entity. ToDictionary throws ArgumentException if the same person appears in two
                // rows. The cache is cleared by roleAllPeopleChanged, and the next read runs the
                // query again.
                if (_roleAllPeople == null)
                {
                    _roleAllPeople =
                        dbctx.person_allroles.Where(pa => pa.roleid == CurrentItem.roleid)
                            .ToDictionary(pa => pa.person, pa => allPeopleDescription(pa));
                    
                }
                return _roleAllPeople;
            }
        }

        private ItemsAndChecked<team> _roleteams;
        public ItemsAndChecked<team> RoleTeams
		{
			get
			{
                // This follows the same pattern as RolePeople, with each team's weekschedule
                // eagerly loaded. Team rows also feed roleAllPeopleChanged, because team
                // membership is one of the reasons shown in RoleAllPeople.
                if (this._roleteams == null)
				{
					List<ItemAndChecked<team>> list = new List<ItemAndChecked<team>>();
                    foreach (team T in dbctx.teams.Include(t=>t.weekschedule).ToList())
					{
						ItemAndChecked<team> item = new ItemAndChecked<team>
						{
							Item = T,
							InnerSet = CurrentItem.teams
						};
					    item.PropertyChanged += roleAllPeopleChanged;
						list.Add(item);
					}
					_roleteams = new ItemsAndChecked<team>(list);
				}
                return _roleteams;
			}
		}


        private ItemsAndChecked<persongroup> _rolegroups;
		public ItemsAndChecked<persongroup> RoleGroups
		{
			get
			{
                // Person-group rows are wired to roleAllPeopleChanged as well, since group
                // membership is another reason listed by allPeopleDescription.
                if (this._rolegroups == null)
				{
					List<ItemAndChecked<persongroup>> list = new List<ItemAndChecked<persongroup>>();
                    foreach (persongroup PG in dbctx.persongroups.ToList())
					{
						ItemAndChecked<persongroup> item = new ItemAndChecked<persongroup>
						{
							Item = PG,
							InnerSet = CurrentItem.persongroups
						};
                        item.PropertyChanged += roleAllPeopleChanged;
                        list.Add(item);
					}
					_rolegroups = new ItemsAndChecked<persongroup>(list);
				}
                return _rolegroups;
			}
		}
        private ItemsAndChecked<activity> _roleactivities;
		public ItemsAndChecked<activity> RoleActivities
		{
			get
			{
                if (this._roleactivities == null)
				{
                    // Only activities with passpresence set are offered. No change handler is
                    // attached, so ticking an activity does not affect any other list.
                    this._roleactivities = new ItemsAndChecked<activity>(dbctx.activities.Where(a => a.passpresence).ToList().Select(a => new ItemAndChecked<activity>() { Item = a, InnerSet = this.CurrentItem.activities }).ToList());
				}
                return this._roleactivities;
			}
		}
        private ItemsAndChecked<rolecontroller> _rolecontrollers;
		public ItemsAndChecked<rolecontroller> RoleControllers
		{
			get
			{
                if (this._rolecontrollers == null)
				{
                    // Each controller reuses the role's existing rolecontroller with the same
                    // controllerid. Otherwise it gets a placeholder that already points at the
                    // controller and the role, with canOpenDoor defaulting to true.
                    this._rolecontrollers = new ItemsAndChecked<rolecontroller>(dbctx.controllers.ToList().Select(c =>
                        {
                            var a = new ItemAndChecked<rolecontroller>();
                            a.Item = CurrentItem.rolecontrollers.FirstOrDefault(rc => rc.controllerid == c.controllerid) ?? new rolecontroller()
                            {
                                controller = c,
                                role = CurrentItem,
                                canOpenDoor = true,
                            };
                            a.InnerSet = CurrentItem.rolecontrollers;
                            return a;
                        }).ToList());
				}
                return this._rolecontrollers;
			}
		}

	    /// <summary>
	    /// This is the row type for RoleModules. Besides the access entity, it carries display
	    /// data: the module caption, the access-level names for the module's view, whether the
	    /// module has sub items, and which sub-item access types may be chosen.
	    /// </summary>
	    public class CaptionAndChecked : ItemAndChecked<rolemoduleaccess>
	    {
            public string Caption { get; set; }
            public Dictionary<Int16, string> AccessLevels { get; set; }
            public Boolean HasSubItems { get; set; }
            public IEnumerable<KeyValuePair<SubItemAccessType, String>> SubItemAccessTypes { get; set; }
	    }

        private ItemsAndChecked<rolemoduleaccess> _rolemodules;
        public ItemsAndChecked<rolemoduleaccess> RoleModules
        {
            get
            {
                if (this._rolemodules == null)
                {
                    // Modules are ordered by caption; the caption is looked up again through
                    // Modules.Items[m.Key], which gives the same value as m.Value.Caption. A
                    // missing access entry becomes a placeholder with SubItemAccessType.ItemOnly.
                    // Modules without sub items offer only the ItemOnly choice, so a module whose
                    // ModuleSubItems is null or empty cannot be set to include sub items.
                    this._rolemodules = new ItemsAndChecked<rolemoduleaccess>(Modules.Items.OrderBy(m=> Modules.Items[m.Key].Caption).Select(m => new CaptionAndChecked()
                    {
                        Item = CurrentItem.rolemoduleaccesses.SingleOrDefault(rma => rma.modulename == m.Key) ?? //predpokladam modulname je unikatni, tzn ze u jedne role neni vicekrat
                               new rolemoduleaccess()
                               {
                                   modulename = m.Key,
                                   subitemaccesstype = SubItemAccessType.ItemOnly
                               },
                        InnerSet = CurrentItem.rolemoduleaccesses,
                        Caption = m.Value.Caption,
                        AccessLevels = Modules.AccessLevelNamesForView(m.Value.view),
                        HasSubItems = m.Value.ModuleSubItems?.Count > 0,
                        SubItemAccessTypes = (m.Value.ModuleSubItems?.Count > 0)?commoncs.EnumNames.SubItemAccessTypeNames:commoncs.EnumNames.SubItemAccessTypeNames.Where(p=> p.Key == SubItemAccessType.ItemOnly)
                    }
                    ).ToList());
                    // Removing the handler before adding it keeps each entity from holding two
                    // subscriptions. Existing rolemoduleaccess objects are reused whenever the
                    // list is rebuilt, for example after DoModifySubItems resets _rolemodules.
                    foreach (var ra in _rolemodules)
                    {
                        ra.Item.PropertyChanged -= RoleModulesAccessLevelChanged;
                        ra.Item.PropertyChanged += RoleModulesAccessLevelChanged;
                    }
                }
                return this._rolemodules;
            }
        }

        /// <summary>
        /// The row is found by module name and its Checked is set from the new level. Level 0
        /// unticks the row and, for example, level 2 ticks it. Single requires exactly one row per
        /// module name in _rolemodules.
        /// </summary>
        void RoleModulesAccessLevelChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "accesslevel")
            {
                var it = _rolemodules.Single(rm => rm.Item.modulename == ((rolemoduleaccess)sender).modulename);
                it.Checked =  it.Item.accesslevel>0;
            }
        }


        private ItemsAndChecked<rolearea> _roleareas;
		public ItemsAndChecked<rolearea> RoleAreas
		{
			get
			{
                if (this._roleareas == null)
				{
                    this._roleareas = new ItemsAndChecked<rolearea>(dbctx.areas.ToList().Select(a =>
                    {
                        // One row is built per area. The role's existing rolearea with the same
                        // areaid is reused, or a placeholder with the area and role ids is
                        // created. The second constructor argument pairs the list with
                        // CurrentItem.roleareas.
                        return CurrentItem.roleareas.SingleOrDefault(ra => ra.areaid == a.areaid) ?? new rolearea
                        {
                            area = a,
                            areaid = a.areaid,
                            roleid = CurrentItem.roleid
                        };
                    }).ToList(),CurrentItem.roleareas);
                    foreach (var ra in _roleareas)
                    {
                        // Save sets _roleareas to null and the getter then rebuilds from the same
                        // rolearea entities. The removal stops a second handler from stacking on
                        // each one.
                        ra.Item.PropertyChanged -= RoleAreaAccessTypeChanged;
                        ra.Item.PropertyChanged += RoleAreaAccessTypeChanged;
                    }
				}
                return this._roleareas;
			}
		}
        /// <summary>
        /// Checked follows accesstype, so any type other than NoAccess ticks the row, and HasAreas
        /// is re-announced. AreasChanged is set for every property change of a rolearea, not only
        /// accesstype, so editing a schedule also counts as an area change.
        /// </summary>
        void RoleAreaAccessTypeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "accesstype")
            {
                var it = _roleareas.Single(ra=> ra.Item.areaid == ((rolearea)sender).areaid);
                it.Checked = it.Item.accesstype != AreaAccessType.NoAccess;
                RaisePropertyChanged("HasAreas");
            }
            AreasChanged = true;
        }



        private ItemsAndChecked<roledevice> _roledevices;
        public ItemsAndChecked<roledevice> RoleDevices
        {
            get
            {
                if (this._roledevices == null)
                {
                    // Devices are built the same way as areas: reuse the role's roledevice with
                    // the same authentdeviceid, or create a placeholder paired with
                    // CurrentItem.roledevices.
                    this._roledevices = new ItemsAndChecked<roledevice>(dbctx.authentdevices.ToList().Select(a =>
                    {
                        return CurrentItem.roledevices.SingleOrDefault(rd => rd.authentdeviceid == a.authentdeviceid) ?? new roledevice
                        {
                            authentdevice = a,
                            authentdeviceid = a.authentdeviceid,
                            roleid = CurrentItem.roleid
                        };
                    }).ToList(), CurrentItem.roledevices);
                    foreach (var rd in _roledevices)
                    {
                        // The handler is removed before it is added because rebuilding after Save
                        // reuses the same roledevice entities.
                        rd.Item.PropertyChanged -= RoleDeviceAccessTypeChanged;
                        rd.Item.PropertyChanged += RoleDeviceAccessTypeChanged;
                    }
                }
                return this._roledevices;
            }
        }
        /// <summary>
        /// This keeps a device row's Checked equal to accesstype != NoAccess, which is the
        /// agreement that Save checks before persisting.
        /// </summary>
        void RoleDeviceAccessTypeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "accesstype")
            {
                var it = _roledevices.Single(rd => rd.Item.authentdeviceid == ((roledevice)sender).authentdeviceid);
                it.Checked = it.Item.accesstype != DeviceAccessType.NoAccess;
            }
        }


        private ObservableCollection<RoleAreaRoleChecked> _rolearearoles;
        public ObservableCollection<RoleAreaRoleChecked> RoleAreaRoles
        {
            get
            {
                // For every area row, ticked or not, one RoleAreaRoleChecked is built, listing all
                // roles with that rolearea's roles collection as the inner set. With 3 areas and
                // 10 roles, that gives 3 groups of 10 rows. Reading this also builds RoleAreas if
                // it is still null.
                if (_rolearearoles == null)
                {
                    _rolearearoles = new ObservableCollection<RoleAreaRoleChecked>();
                    foreach (var rap in RoleAreas)
                    {
                        List<ItemAndChecked<role>> list = new List<ItemAndChecked<role>>();
                        foreach (var r in dbctx.roles)
                        {
                            list.Add(new ItemAndChecked<role>()
                            {
                                Item = r,
                                InnerSet = rap.Item.roles
                            });
                        }
                        _rolearearoles.Add(new RoleAreaRoleChecked(list, rap.Item));
                    } 
                }
                return _rolearearoles;
            }
        }

        private ItemAndChecked<rolearea> _selectedRoleArea;
        public ItemAndChecked<rolearea> SelectedRoleArea  //pro editaci kdo na tuhle plochu muze
        {
            get { return _selectedRoleArea; }
            set
            {
                if(value == null)
                {
                    _roleRoles = null;  //tady se zaroven i odemyka tab "Vlastnici ploch role"
                }
                else
                {
                    // The group is matched by roleid and areaid rather than by reference, so it
                    // still resolves after the area list has been rebuilt. No match gives null.
                    _roleRoles = RoleAreaRoles.FirstOrDefault(rar => rar.RoleArea.roleid == value.Item.roleid && rar.RoleArea.areaid == value.Item.areaid);
                }
                _selectedRoleArea = value;
                // Both fields are assigned before either notification is raised, so a binding that
                // reads RoleRoles already gets the group for the new selection.
                RaisePropertyChanged("SelectedRoleArea");
                RaisePropertyChanged("RoleRoles");    //tady se zaroven i odemyka tab "Vlastnici ploch role"
            }
        }

        public ItemsAndChecked<role> _roleRoles;
        public ItemsAndChecked<role> RoleRoles  //to jsou role, ktere smi vlastnit jakoukoliv plochu ze vsech ploch, ktere vlastni tato role
        {
            get { return _roleRoles; }
        }

        private IEnumerable<weekschedule> _weekschedules;
        public IEnumerable<weekschedule> WeekSchedules
        {
            // The weekly schedules are loaded once, sorted by name, and kept for the lifetime of
            // this view model.
            get { return _weekschedules ?? (_weekschedules = dbctx.weekschedules.OrderBy(ws => ws.name).ToList()); }
        }

        private IEnumerable<advancedschedule> _advancedschedules;
        public IEnumerable<advancedschedule> AdvancedSchedules
        {
            // The advanced schedules are cached in the same way, sorted by name on the first read.
            get { return _advancedschedules ?? (_advancedschedules = dbctx.advancedschedules.OrderBy(advs => advs.name).ToList()); }
        }

        private ObservableCollection<rolearea> _masterroleof;
        public ObservableCollection<rolearea> MasterRoleOf
        {
            // The ObservableCollection constructor copies roleareas1 at first read. Later changes
            // to that navigation collection do not appear here unless the field is reset.
            get { return _masterroleof ?? (_masterroleof = new ObservableCollection<rolearea>(CurrentItem.roleareas1)); }
        }

    
        /// <summary>
        /// New roles start with access control type OpenForWholeDay; everything else comes from the
        /// base implementation.
        /// </summary>
        protected override role CreateNewItem()
        {
            role R = base.CreateNewItem();
            R.accesscontroltype = AccessControlLevel.OpenForWholeDay;
            return R;
        }

        /// <summary>
        /// Forwarding to roleAllPeopleChanged makes an edit of the role's "everybody" property
        /// invalidate the RoleAllPeople summary.
        /// </summary>
        protected override void CurrentItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.CurrentItemPropertyChanged(sender, e);
            roleAllPeopleChanged(sender, e);
        }

		protected override role TryGetItemForEdit(role a)
		{
			// The role is reloaded by id, with module accesses and the week and advanced schedules
			// of its areas, devices and terminal buttons eagerly loaded. SingleOrDefault returns
			// null when no role with that id exists.
			return dbctx
                .roles
                .Include("roleareas.weekschedule")
				.Include("roleareas.advancedschedule")
				.Include(r => r.rolemoduleaccesses)
				.Include(r=>r.roleareas.Select(ra=>ra.weekschedule))
				.Include(r=>r.roleareas.Select(ra=>ra.advancedschedule))
				.Include(r=>r.roledevices.Select(ra=>ra.weekschedule))
				.Include(r=>r.roledevices.Select(ra=>ra.advancedschedule))
				.Include(r => r.roleterminalbuttons.Select(ra => ra.weekschedule))
				.Include(r => r.roleterminalbuttons.Select(ra => ra.advancedschedule))
				.SingleOrDefault(r => r.roleid == a.roleid);
  		}

        public override string TabTitle
        {
            // The title is the singular role label followed directly by the role name.
            get { return Csbehere.Properties.Labels.Role_Singular_Dvojtecka + CurrentItem.name; }
        }

		/// <summary>
		/// The base rules run first. Then areas, devices and terminal buttons are checked in that
		/// order, and the first failing row shows a message naming it and stops. Weekly access
		/// needs weekscheduleid. Advanced access needs both advancedscheduleid and
		/// advancedschedulerefdate, so an advanced area with a schedule but no reference date fails
		/// here.
		/// </summary>
		protected override bool Validate()
		{
			if (!base.Validate())
				return false;
            ItemAndChecked<rolearea> z = _roleareas.FirstOrDefault(ra => ra.Item.accesstype == AreaAccessType.Weekly && ra.Item.weekscheduleid == null);

            if (z != null)
		    {
		        MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejteTydenniRozvrhMista, z.Item.area.name));
		        return false;
		    }
            z = _roleareas.FirstOrDefault(ra => ra.Item.accesstype == AreaAccessType.Advanced && (ra.Item.advancedscheduleid == null || ra.Item.advancedschedulerefdate == null));
            if (z != null)
            {
                MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejtePokrocilyRozvrhMista, z.Item.area.name));
                return false;
            }
            ItemAndChecked<roledevice> m = _roledevices.FirstOrDefault(ra => ra.Item.accesstype == DeviceAccessType.Weekly && ra.Item.weekscheduleid == null);
            if (m != null)
            {
                MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejteTydenniRozvrhZarizeni, m.Item.authentdevice.name));
                return false;
            }
            m = _roledevices.FirstOrDefault(ra => ra.Item.accesstype == DeviceAccessType.Advanced && (ra.Item.advancedscheduleid == null || ra.Item.advancedschedulerefdate == null));
            if (m != null)
            {
                MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejtePokrocilyRozvrhZarizeni, m.Item.authentdevice.name));
                return false;
            }
            ItemAndChecked<roleterminalbutton> rbt = _roleterminalbuttons.FirstOrDefault(ra => ra.Item.accesstype == TerminalButtonAccessType.Weekly && ra.Item.weekscheduleid == null);
            
            if (rbt != null)
            {
                MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejteTydenniRozvrhTlacitko, rbt.Item.terminal_buttons.caption));
                return false;
            }
            rbt = _roleterminalbuttons.FirstOrDefault(ra => ra.Item.accesstype == TerminalButtonAccessType.Advanced && (ra.Item.advancedscheduleid == null || ra.Item.advancedschedulerefdate == null));
            
            if (rbt != null)
            {
               MessageBox.Show(String.Format(Csbehere.Properties.Labels.ZadejtePokrocilyRozvrhTlacitka, rbt.Item.terminal_buttons.caption));
                return false;
            }
            return true;
        }


		protected override bool Save()
		{
            // Checked and the access value are kept in step by the change handlers. A mismatch at
            // this point throws InvalidOperationException before anything is written. Reading the
            // properties here builds any list that is still null.
            RoleAreas.ForEach(ra =>
				{
					if (ra.Checked != (ra.Item.accesstype != AreaAccessType.NoAccess))
						throw new InvalidOperationException("Role either has access to area but access type is NoAccess or vice versa");

				}
				);
            RoleModules.ForEach(ra =>
                {
                    if (ra.Checked != ra.Item.accesslevel > 0)
                        throw new InvalidOperationException("Role either has access to module and no access level or vice versa");
                }
                );
			RoleDevices.ForEach(rd =>
			{
				if (rd.Checked != (rd.Item.accesstype != DeviceAccessType.NoAccess))
					throw new InvalidOperationException("Role either has access to device but device access type is NoAccess or vice versa");
			}
			);
			RoleTerminalButtons.ForEach(rd =>
			{
				if (rd.Checked != (rd.Item.accesstype != TerminalButtonAccessType.NoAccess))
					throw new InvalidOperationException("Role either has access to terminal button but terminal button access type is NoAccess or vice versa");
			}
			);

            // For each of the four entries per row, the entry is added if it is ticked and absent,
            // and removed if it is unticked and present. Placeholder roleroles therefore become
            // part of the role only when ticked. Contains compares entity instances.
            foreach(RoleAndCheckedRW rw in RoleRoles2)
            {
                if(rw.Checked)
                {
                    if(!CurrentItem.roleroles.Contains(rw.Item))
                    {
                        CurrentItem.roleroles.Add(rw.Item);
                    }
                }
                else
                {
                    if(CurrentItem.roleroles.Contains(rw.Item))
                    {
                        CurrentItem.roleroles.Remove(rw.Item);
                    }
                }
                if (rw.Write.Checked)
                {
                    if (!CurrentItem.roleroles.Contains(rw.Write.Item))
                    {
                        CurrentItem.roleroles.Add(rw.Write.Item);
                    }
                }
                else
                {
                    if (CurrentItem.roleroles.Contains(rw.Write.Item))
                    {
                        CurrentItem.roleroles.Remove(rw.Write.Item);
                    }
                }
                if (rw.AuthenticationEditing.Checked)
                {
                    if (!CurrentItem.roleroles.Contains(rw.AuthenticationEditing.Item))
                    {
                        CurrentItem.roleroles.Add(rw.AuthenticationEditing.Item);
                    }
                }
                else
                {
                    if (CurrentItem.roleroles.Contains(rw.AuthenticationEditing.Item))
                    {
                        CurrentItem.roleroles.Remove(rw.AuthenticationEditing.Item);
                    }
                }
                if (rw.VacationEditing.Checked)
                {
                    if (!CurrentItem.roleroles.Contains(rw.VacationEditing.Item))
                    {
                        CurrentItem.roleroles.Add(rw.VacationEditing.Item);
                    }
                }
                else
                {
                    if (CurrentItem.roleroles.Contains(rw.VacationEditing.Item))
                    {
                        CurrentItem.roleroles.Remove(rw.VacationEditing.Item);
                    }
                }
                // The row's change flag is cleared once its entries have been pushed into
                // roleroles.
                rw.ChangedFlag = false;
            }

            // Schedule fields left over from a previous access type are cleared. For example, an
            // area switched from Weekly to Advanced would otherwise still carry its old
            // weekscheduleid into the save.
            _roleareas.Where(ra => ra.Item.accesstype != AreaAccessType.Weekly).ForEach(ra => ra.Item.weekscheduleid = null);
            _roleareas.Where(ra => ra.Item.accesstype != AreaAccessType.Advanced).ForEach(ra => { ra.Item.advancedscheduleid = null; ra.Item.advancedschedulerefdate = null; });
            // Without rolenoarea, there is nothing to clean. Otherwise the same rule applies: keep
            // only the schedule fields that match its accesstype.
            if (CurrentItem.rolenoarea != null)
            {
                if (CurrentItem.rolenoarea.accesstype != NoAreaAccessType.Weekly) CurrentItem.rolenoarea.weekscheduleid = null;
                if (CurrentItem.rolenoarea.accesstype != NoAreaAccessType.Advanced) { CurrentItem.rolenoarea.advancedscheduleid = null; CurrentItem.rolenoarea.advancedschedulerefdate = null; }
            }
            _roledevices.Where(ra => ra.Item.accesstype != DeviceAccessType.Weekly).ForEach(ra => ra.Item.weekscheduleid = null);
            _roledevices.Where(ra => ra.Item.accesstype != DeviceAccessType.Advanced).ForEach(ra => { ra.Item.advancedscheduleid = null; ra.Item.advancedschedulerefdate = null; });
            _roleterminalbuttons.Where(ra => ra.Item.accesstype != TerminalButtonAccessType.Weekly).ForEach(ra => ra.Item.weekscheduleid = null);
            _roleterminalbuttons.Where(ra => ra.Item.accesstype != TerminalButtonAccessType.Advanced).ForEach(ra => { ra.Item.advancedscheduleid = null; ra.Item.advancedschedulerefdate = null; });
            // Flags and caches are reset only after a successful base save. On failure, every edit
            // and cached list stays as it was so the user can correct it.
            if (base.Save())
			{

			    RoleRoles2.ItemChangedFlag = false;

			    RolePeople.ItemChangedFlag = false;
				RoleTeams.ItemChangedFlag = false;
				RoleGroups.ItemChangedFlag = false;
				RoleActivities.ItemChangedFlag = false;
                RoleModules.ItemChangedFlag = false;
                RoleAreas.ItemChangedFlag = false;
				RoleDevices.ItemChangedFlag = false;
				RoleTerminalButtons.ItemChangedFlag = false;
				AreasChanged = false;
				// The area, area-role, device and terminal-button lists are dropped and announced
				// so bindings rebuild them from the saved entities. The other lists only have
				// their flags cleared.
				_roleareas = null;
				RaisePropertyChanged("RoleAreas");
				_rolearearoles = null;
				RaisePropertyChanged("RoleAreaRoles");
				_roledevices = null;
				RaisePropertyChanged("RoleDevices");
				_roleterminalbuttons = null;
				RaisePropertyChanged("RoleTerminalButtons");
				return true;
			}
			return false;
		}

		/// <summary>
		/// "Checked" comes from the people, team and group rows; "everybody" comes from the role
		/// itself through CurrentItemPropertyChanged. Either one clears the cached summary so the
		/// next read queries it again.
		/// </summary>
		private void roleAllPeopleChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Checked" || e.PropertyName == "everybody")
			{
				_roleAllPeople = null;
				RaisePropertyChanged("RoleAllPeople");
			}
		}

		private void DoModifySubItems(rolemoduleaccess rma)
		{
		    // The dialog edits the control access of one module. ShowDialog returns a nullable
		    // bool, and Value throws if it is null.
		    var wndSubOne = new ModifyRoleControlAccess(rma);
            if(wndSubOne.ShowDialog().Value)
            {
                // On OK, the dialog result replaces the collection and RoleModules is rebuilt. The
                // -=/+= in its getter keeps the reused access entities from gaining extra
                // handlers.
                rma.rolecontrolaccesses = wndSubOne.Result;
                _rolemodules = null;
                RaisePropertyChanged("RoleModules");
            }
		}

        public NoAreaAccessType NoAreaAccess
        {
            get
            {
                // A role without a rolenoarea reads as NoAccess.
                return CurrentItem.rolenoarea == null ? NoAreaAccessType.NoAccess : CurrentItem.rolenoarea.accesstype;
            }
            set
            {
                // Choosing NoAccess removes the rolenoarea reference. Any other value creates one
                // if needed and stores the type.
                if (value == NoAreaAccessType.NoAccess)
                    CurrentItem.rolenoarea = null;
                else
                {
                    if (CurrentItem.rolenoarea == null)
                        CurrentItem.rolenoarea = new rolenoarea();
                    CurrentItem.rolenoarea.accesstype = value;
                    CurrentItem.rolenoarea.PropertyChanged += (s, e) => { AreasChanged = true; };
                }
                // AreasChanged is set and HasAreas is re-announced on every assignment, even when
                // the value is unchanged.
                AreasChanged = true;
                RaisePropertyChanged("HasAreas");
            }
        }

        public bool AreasChanged
        {
            get
            {
                return _areaschanged;
            }
            set
            {
                // The notification fires only on an actual change, so setting the same value twice
                // raises it once.
                if(value != _areaschanged)
                {
                    _areaschanged = value;
                    RaisePropertyChanged("AreasChanged");
                }
            }
        }

        public bool RoleRoles2HasChecked
        {
            get
            {
                // This is true when at least one related role has its see-role box ticked. The
                // first read builds RoleRoles2.
                return RoleRoles2.Any(rr => rr.Checked);
            }
        }
        private bool _areaschanged;


        private ItemsAndChecked<roleterminalbutton> _roleterminalbuttons;
        public ItemsAndChecked<roleterminalbutton> RoleTerminalButtons
        {
            get
            {
                if (this._roleterminalbuttons == null)
                {
                    // Terminal buttons follow the area pattern: reuse the roleterminalbutton with
                    // the same terminalbuttonid, or create a placeholder tied to the button and
                    // the role, paired with CurrentItem.roleterminalbuttons.
                    this._roleterminalbuttons = new ItemsAndChecked<roleterminalbutton>(dbctx.terminal_buttons.ToList().Select(tb =>
                    {
                        return CurrentItem.roleterminalbuttons.SingleOrDefault(rtb => rtb.terminalbuttonid == tb.terminalbuttonid) ?? new roleterminalbutton
                        {
                            terminal_buttons = tb,
                            terminalbuttonid = tb.terminalbuttonid,
                            roleid = CurrentItem.roleid
                        };
                    }).ToList(), CurrentItem.roleterminalbuttons);
                    foreach (var rtb in _roleterminalbuttons)
                    {
                        // The handler is removed before it is added because Save rebuilds this
                        // list from the same roleterminalbutton entities.
                        rtb.Item.PropertyChanged -= RoleTerminalButtonAccessTypeChanged;
                        rtb.Item.PropertyChanged += RoleTerminalButtonAccessTypeChanged;
                    }
                }
                return this._roleterminalbuttons;
            }
        }

        /// <summary>
        /// This keeps a terminal-button row's Checked equal to accesstype != NoAccess, matching the
        /// check in Save.
        /// </summary>
        void RoleTerminalButtonAccessTypeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "accesstype")
            {
                var it = _roleterminalbuttons.Single(rd => rd.Item.terminalbuttonid == ((roleterminalbutton)sender).terminalbuttonid);
                it.Checked = it.Item.accesstype != TerminalButtonAccessType.NoAccess;
            }
        }

        /// <summary>
        /// This is the role list for one rolearea. RoleArea is kept so that SelectedRoleArea can
        /// find the right group by role and area ids.
        /// </summary>
        public class RoleAreaRoleChecked : ItemsAndChecked<role>
        {
            public RoleAreaRoleChecked(ICollection<ItemAndChecked<role>> OutterSet, rolearea rolearea)
                : base(OutterSet)
            {
                RoleArea = rolearea;
            }

            public rolearea RoleArea { get; set; }

        }

        /// <summary>
        /// The row's own Checked is the see-role right, and it carries three dependent rights as
        /// sub-entries. Each setter moves the SubPropertyChanged subscription from the old
        /// sub-entry to the new one, so a change in any dependent box marks this row as changed.
        /// </summary>
        public class RoleAndCheckedRW : ItemAndChecked<rolerole>
        {
            public ItemAndChecked<rolerole> Write { get { return _write; }
                set
                {
                    // Assigning the instance already held does nothing. When the field is null,
                    // the assignment always runs and raises the notification, even for null.
                    if (_write == null || !_write.Equals(value))
                    {
                        if (_write != null)
                            (_write as INotifyPropertyChanged).PropertyChanged -= SubPropertyChanged;
                        _write = value;
                        if (_write != null)
                            (_write as INotifyPropertyChanged).PropertyChanged += SubPropertyChanged;
                        RaisePropertyChanged("Write");
                    }
                }
            }

            private ItemAndChecked<rolerole> _write;

            public ItemAndChecked<rolerole> AuthenticationEditing {
                get { return _authenticationEditing; }
                set
                {
                    if (_authenticationEditing == null || !_authenticationEditing.Equals(value))
                    {
                        if (_authenticationEditing != null)
                            (_authenticationEditing as INotifyPropertyChanged).PropertyChanged -= SubPropertyChanged;
                        _authenticationEditing = value;
                        if (_authenticationEditing != null)
                            (_authenticationEditing as INotifyPropertyChanged).PropertyChanged += SubPropertyChanged;
                        RaisePropertyChanged("AuthenticationEditing");
                    }
                }
            }
            private ItemAndChecked<rolerole> _authenticationEditing;

            private ItemAndChecked<rolerole> _vacationEditing { get; set; }

			public ItemAndChecked<rolerole> VacationEditing {
				get { return _vacationEditing; }
				set {
					if(_vacationEditing == null || !_vacationEditing.Equals(value))
					{
						if (_vacationEditing != null)
							(_vacationEditing as INotifyPropertyChanged).PropertyChanged -= SubPropertyChanged;
						_vacationEditing = value;
						if (_vacationEditing != null)
							(_vacationEditing as INotifyPropertyChanged).PropertyChanged += SubPropertyChanged;
						RaisePropertyChanged("VacationEditing");
					}
				}
			}

            /// <summary>
            /// Any property change of a sub-entry sets ChangedFlag, not only a change of Checked.
            /// </summary>
            private void SubPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                ChangedFlag = true;
            }
        }
	}
}
