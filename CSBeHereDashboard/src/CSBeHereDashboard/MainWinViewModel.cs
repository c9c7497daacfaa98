/*
 * Drives an access-control dashboard: the user picks person groups, teams, persons, zones, areas,
 * controllers, authentication devices and terminals, and sees the latest matching authentications
 * plus per-area and per-team presence lists. The constructor loads the logged person's saved
 * selections and all selectable options from one context as deferred queries, then wires each
 * selection collection to FillData. FillData turns the selections into id sets and passes them to
 * FillLastAuthentications and FillPresence, each of which queries its own fresh context. Server
 * authentication events also rerun FillData and blink the matching controller button.
 */
using Lantavex.Base;
using Lantavex.UI.Generic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalnoTro;
using CalteTo;
using Z.EntityFramework.Plus;
using CSBeHereEFPlus;

namespace CSBeHereDashboard
{
	internal class MainWinViewModel : Lantavex.Base.VMBase
	{
		/// <summary>
		/// Key under which the filter is both loaded in the constructor and written by SaveFilter;
		/// the two must use the same key for a saved filter to come back.
		/// </summary>
		private const string SettingsName = "DashboardFilter";

		/// <summary>
		/// Current selections, edited through the matching SubListSelector; a null entry stands for
		/// the "none" option that the constructor prepends for person groups, zones and areas.
		/// </summary>
		private readonly ObservableRangeCollection<JalnoTro.persongroup> persongroups;
		private readonly ObservableRangeCollection<JalnoTro.team> teams;
		private readonly ObservableRangeCollection<JalnoTro.person> persons;
		private readonly ObservableRangeCollection<JalnoTro.zone> zones;
		private readonly ObservableRangeCollection<JalnoTro.area> areas;
		private readonly ObservableRangeCollection<JalnoTro.controller> controllers;
		private readonly ObservableRangeCollection<JalnoTro.authentdevice> authentdevices;
		private readonly ObservableRangeCollection<JalnoTro.terminal> terminals;

		/// <summary>
		/// Name substring set by StartSearch; when non-empty, FillData keeps only person ids whose
		/// first or last name contains it.
		/// </summary>
		private string PeopleStringFilter;

		public SubListSelector<JalnoTro.persongroup> CheckablePersonGroups { get; }
		public SubListSelector<JalnoTro.team> CheckableTeams { get; }
		public SubListSelector<JalnoTro.person> CheckablePersons { get; }
		public SubListSelector<JalnoTro.zone> CheckableZones { get; }
		public SubListSelector<JalnoTro.area> CheckableAreas { get; }
		public SubListSelector<JalnoTro.controller> CheckableControllers { get; }
		public SubListSelector<JalnoTro.authentdevice> CheckableAuthentDevices { get; }
		public SubListSelector<JalnoTro.terminal> CheckableTerminals { get; }

		public ICommand OpenDoorCommand { get; }
		public ICommand ShowFilteredCommand { get; }
		public ICommand ShowTotalCommand { get; }
		public ICommand ClosePeopleList { get; }
		public ICommand StartSearchCommand { get; }

		/// <summary>
		/// A new command object is built on every get; SaveFilter can run only with a logged person
		/// because it dereferences App.LoggedPerson.personid.
		/// </summary>
		public ICommand CheckKeyCommand => new RelayCommand<object>(o => CheckKey());
		public ICommand SaveFilterCommand =>
			new RelayCommand<object>(
				o => SaveFilter(),
				o => App.LoggedPerson != null);

		public MainWinViewModel()
		{
			using (CsbehereDbContext ctx = new CsbehereDbContext())
			{
				// Saved selections for the logged person; with nobody logged in the person id
				// passed is null.
				var persongroupResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsPersonGroupList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var personResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsPersonList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var teamResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsTeamList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var zoneResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsZoneList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var areaResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsAreaList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var controllerResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsControllerList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var authentDeviceResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsAuthentDeviceList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();
				var terminalResults = CSBeHereEFPlus.CSBeHereFutures.PersonSettingsTerminalList(ctx, App.LoggedPerson?.personid, SettingsName).Future_Empty();

				// Option lists for the pickers. Zones include their areas and controllers include
				// their devices, so FillData can expand them after this context is disposed.
				var listableTeams = ctx.teams.Where(t => t.showindashboard).OrderBy(t => t.name).Future();
				var listablePersonGroups = ctx.persongroups.OrderBy(pg => pg.name).Future();
				var listablePersons = ctx.GetVisiblePersons(App.LoggedPerson?.personid).OrderBy(t => t.lastname).ThenBy(t => t.firstname).Future();
				var listableZones = ctx.zones.Include(z => z.areas).OrderBy(z => z.name).Future();
				var listableAreas = ctx.areas.OrderBy(a => a.name).Future();
				var listableControllers = ctx.controllers.Include(c => c.authentdevices).OrderBy(a => a.name).Future();
				var listableAuthentDevices = ctx.authentdevices.OrderBy(a => a.name).Future();
				var listableTerminals = ctx.terminals.OrderBy(a => a.name).Future();

				this.persongroups = new ObservableRangeCollection<persongroup>(persongroupResults.Value());
				// Saved teams are filtered by showindashboard again, so a stored team that is no
				// longer listable is not selected.
				this.teams = new ObservableRangeCollection<JalnoTro.team>(teamResults.Value().Where(t => t.showindashboard));
				this.persons = new ObservableRangeCollection<JalnoTro.person>(personResults.Value());
				this.zones = new ObservableRangeCollection<JalnoTro.zone>(zoneResults.Value());
				this.areas = new ObservableRangeCollection<JalnoTro.area>(areaResults.Value());
				this.controllers = new ObservableRangeCollection<JalnoTro.controller>(controllerResults.Value());
				this.authentdevices = new ObservableRangeCollection<JalnoTro.authentdevice>(authentDeviceResults.Value());
				this.terminals = new ObservableRangeCollection<JalnoTro.terminal>(terminalResults.Value());

				// Any add or remove in a selection reruns the whole refresh synchronously,
				// including all database queries.
				this.persongroups.CollectionChanged += (s, e) => FillData();
				this.teams.CollectionChanged += (s, e) => FillData();
				this.persons.CollectionChanged += (s, e) => FillData();
				this.zones.CollectionChanged += (s, e) => FillData();
				this.areas.CollectionChanged += (s, e) => FillData();
				this.controllers.CollectionChanged += (s, e) => FillData();
				this.authentdevices.CollectionChanged += (s, e) => FillData();
				this.terminals.CollectionChanged += (s, e) => FillData();

				// Person groups, zones and areas get a leading null option: in FillData a null
				// group matches people without a group, and a null zone or area adds a null area
				// id.
				CheckablePersonGroups = new SubListSelector<persongroup>(new persongroup[] { null }.Concat(listablePersonGroups), persongroups);
				CheckableTeams = new SubListSelector<JalnoTro.team>(listableTeams, teams);
				CheckablePersons = new SubListSelector<JalnoTro.person>(listablePersons, persons);
				CheckableZones = new SubListSelector<JalnoTro.zone>(new zone[] { null }.Concat(listableZones), zones);
				CheckableAreas = new SubListSelector<JalnoTro.area>(new area[] { null }.Concat(listableAreas), areas);
				CheckableControllers = new SubListSelector<JalnoTro.controller>(listableControllers, controllers);
				CheckableAuthentDevices = new SubListSelector<JalnoTro.authentdevice>(listableAuthentDevices, authentdevices);
				CheckableTerminals = new SubListSelector<JalnoTro.terminal>(listableTerminals, terminals);

				OpenDoorCommand = new RelayCommand<ControllerButton>(c => OpenDoor(c));

				// Without a logged person every controller gets a button; otherwise only the
				// controllers allowed for that person. ToList runs the query before ControllerInfo
				// objects are built in memory.
				ControllerInfos = ((App.LoggedPerson == null) ?
						ctx.controllers :
						ctx.AllowedControllersForPerson(App.LoggedPerson.personid)
					)
					.OrderBy(c => c.name).ToList()
					.Select(c => new ControllerInfo(c)).ToList();

				// Teams are materialized once and shared, so every ZoneStats and TotalValues row
				// refers to the same team objects.
				var allteams = listableTeams.ToList();

				ZoneData = listableZones.ToList().Select(
					z => new ZoneStats(z, allteams)).ToList();

				// One row per team plus one null-team row for all teams; FillPresence uses Single
				// to find that null-team row, so there must be exactly one.
				TotalValues =
					allteams.Select(
							t => new TeamValues(t, "Všechny oblasti"))
						.Concat(
							new TeamValues(null, "Všechny oblasti"))
						.ToList();
			}

			SimulateAuthenticationCommand = new RelayCommand<object>(o => SimulateAuthentication());

			// Filtered rows open the filtered person list with a suffix on the title; total rows
			// open the unfiltered list.
			ShowFilteredCommand = new RelayCommand<TeamValues>(
				tv => ShowPeople(tv.filtered, tv.GetAreaAndTeamString() + ", filtr"));
			ShowTotalCommand = new RelayCommand<TeamValues>(
				tv => ShowPeople(tv.total, tv.GetAreaAndTeamString()));
			ClosePeopleList = new RelayCommand<object>(o => OpenPeopleList = false);
			StartSearchCommand = new RelayCommand<string>(s => StartSearch(s));

			CSBehereSrvConnection.Instance.OnAuthentication += ServerConnections_OnAuthentication;
			CSBehereSrvConnection.Instance.OnUpdateState += ServerConnections_OnUpdateState;

			// Initial refresh, run once all selections and stats rows exist.
			FillData();
		}

		/// <summary>
		/// Opens the chip-reader dialog and, after a confirmed read, reports who owns the key: not
		/// yet used, used but now unassigned, or the owner's name with the personal number when one
		/// is set.
		/// </summary>
		private void CheckKey()
		{
			Csbehere.View.Other.WaitForChip waitForChip;
			try
			{
				waitForChip = new Csbehere.View.Other.WaitForChip()
				{
					Owner = Application.Current.MainWindow
				};
			}
			catch (Exception ex)
			{
				// Dialog construction can fail while the reader initializes; the error is shown
				// and nothing else runs.
				MessageBox.Show(ex.Message, "Inicializace čtečky se nezdařila");
				return;
			}

			using (waitForChip)
			{
				// ShowDialog returns a nullable bool; only a true result goes on to the lookup.
				if (waitForChip.ShowDialog().Value)
				{
					using (var ctx = new CsbehereDbContext())
					{
						// Looks the key up by reader technology id and raw data, with the person
						// included so the owner's name can be read.
						var personkey = JalnoTro.personkey.FindPersonKey(ctx, ctx.personkeys.Include(pk => pk.person), waitForChip.KeyTechId, waitForChip.BinaryData);
						if (personkey == null)
						{
							MessageBox.Show("Klíč dosud nebyl použit");
							return;
						}
						if (personkey.person == null)
						{
							MessageBox.Show("Klíč byl již použit, není ale aktuálně přiřazen žádné osobě");
							return;
						}
						MessageBox.Show("Tento klíč využívá " + personkey.person.firstnamelastname + (string.IsNullOrEmpty(personkey.person.personalnr) ? string.Empty : (" (" + personkey.person.personalnr + ")")));
						return;
					}
				}
			}
		}

		/// <summary>
		/// Writes every selection as an id array, with null entries kept as null ids, then commits
		/// them all with one SaveChanges.
		/// </summary>
		private void SaveFilter()
		{
			using (CsbehereDbContext ctx = new CsbehereDbContext())
			{
				var setter = new PersonSettingsSetter(ctx, App.LoggedPerson.personid, SettingsName);
				setter.SetPersongroups(persongroups.Select(pg => pg?.persongroupid).ToArray());
				setter.SetTeams(teams.Select(t => t?.teamid).ToArray());
				setter.SetPersons(persons.Select(p => p?.personid).ToArray());
				setter.SetZones(zones.Select(z => z?.zoneid).ToArray());
				setter.SetAreas(areas.Select(a => a?.areaid).ToArray());
				setter.SetControllers(controllers.Select(c => c?.controllerid).ToArray());
				setter.SetAuthentDevices(authentdevices.Select(c => c?.authentdeviceid).ToArray());
				setter.SetTerminals(terminals.Select(t => t?.terminalid).ToArray());

				ctx.SaveChanges();
			}
			MessageBox.Show("Filtr uložen.");
		}

		private ObservableCollection<effauthentication> _lastAuthentications;
		/// <summary>
		/// The collection is replaced on each refresh rather than edited, so the setter's change
		/// notification makes bindings pick up the new list.
		/// </summary>
		public ObservableCollection<effauthentication> LastAuthentications
		{
			get { return _lastAuthentications; }
			private set { SetProperty(ref _lastAuthentications, value); }
		}

		public List<ControllerInfo> ControllerInfos { get; }
		public List<ZoneStats> ZoneData { get; }

		public List<TeamValues> TotalValues { get; }

		/// <summary>
		/// No matching button does nothing; SingleOrDefault throws if two buttons share a
		/// controller id.
		/// </summary>
		private void BlinkControllerId(int controllerid)
		{
			ControllerInfos.SingleOrDefault(c => c.Controller.controllerid == controllerid)?.NotifyEntered();
		}

		/// <summary>
		/// Follows authentication, then device, then controller id; a missing link at any step
		/// means no blink.
		/// </summary>
		private void ApplyAuthenticationToButton(int authenticationid)
		{
			using (var ctx = new CsbehereDbContext())
			{
				int? controllerid = ctx.authentications
					.SingleOrDefault(a => a.authenticationid == authenticationid)
					?.authentdevice
					?.controllerid;
				if (controllerid.HasValue)
				{
					BlinkControllerId(controllerid.Value);
				}
			}
		}

		/// <summary>
		/// Refreshes the lists first, then blinks the controller where the authentication happened.
		/// </summary>
		private void ServerConnections_OnAuthentication(object sender, CalteTo.AuthenticationEventArgs e)
		{
			FillData();
			ApplyAuthenticationToButton(e.AuthenticationID);
		}

		private void ServerConnections_OnUpdateState(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Keeps authentications whose person id is selected and that happened in a selected area,
		/// on a selected device or on a selected terminal's button. personids may contain null,
		/// which matches authentications without a person.
		/// </summary>
		private void FillLastAuthentications(int?[] personids, int?[] areaids, int[] authentdeviceids, int[] terminalids)
		{
			using (CsbehereDbContext ctx = new CsbehereDbContext())
			{
				// These sets are loaded into the context so relationship fix-up fills the
				// navigation properties of the returned rows before the context is disposed.
				ctx.authentdevices.Load();
				ctx.controllers.Load();
				ctx.teams.Load();
				ctx.persongroups.Load();

				var authens = ctx.effauthentications.Include(a => a.person)
					.Where(a => personids.Contains(a.personid))
					.Where(a => areaids.Contains(a.toareaid)
						|| (a.authentdeviceid != null && authentdeviceids.Contains((int)a.authentdeviceid))
						|| (a.terminalbuttonid != null && terminalids.Contains(a.terminal_buttons.terminalid)));
				// Newest first, limited to 50, and materialized here while the context is still
				// open.
				var lastauthentsobservable = new ObservableCollection<effauthentication>(
						authens
						.OrderByDescending(a => a.requesttime)
						.Take(50));
				LastAuthentications = lastauthentsobservable;
			}
		}

		/// <summary>
		/// Gathers people currently in an area, meaning their state has a non-null target area.
		/// Without a logged person that is everyone; otherwise only people visible to that person.
		/// It then fills total and filtered lists for each area's team rows, its null-team row and
		/// the overall rows.
		/// </summary>
		private void FillPresence(int[] personids, int?[] areaids, int[] authentdeviceids, int[] terminalids)
		{
			using (CsbehereDbContext ctx = new CsbehereDbContext())
			{
				ctx.teams.Load();
				ctx.persongroups.Load();

				var persons = (App.LoggedPerson == null ?
						ctx.persons.Join(
							ctx.personstates.Where(ps => ps.toareaid != null),
							p => p.personid,
							ps => ps.personid,
							(p, ps) => new { person = p, personstate = ps })
						: ctx.visiblepersons.Where(vp => vp.masterpersonid == (int)App.LoggedPerson.personid)
							.Join(
								ctx.personstates.Where(ps => ps.toareaid != null),
								vp => vp.relatedpersonid,
								ps => ps.personid,
								(vp, ps) => new { vp, ps })
							.Join(
								ctx.persons,
								x => x.vp.relatedpersonid,
								p => p.personid,
								(x, p) => new { person = p, personstate = x.ps }))
					.ToList();

				// Missing keys yield null, so an area and team with nobody present gets a null
				// total and FiltCol returns null; ShowPeople later turns that into an empty list.
				var persongroupedpersons = persons.GroupBy(p => (toareaid: p.personstate.toareaid, personteamid: p.person.teamid)).ToDefaultingDictionary(g => g.Key, g => g.Select(i => i.person).ToList(), defaultValue: null);
				var areagroupedpersons = persons.GroupBy(p => p.personstate.toareaid).ToDefaultingDictionary(g => g.Key, g => g.Select(i => i.person).ToList(), defaultValue: null);
				foreach (var zone in ZoneData)
				{
					foreach (var area in zone.AreaData)
					{
						foreach (var teamvalues in area.teamstats.Where(ts => ts.team != null))
						{
							teamvalues.total = persongroupedpersons[(area.area.areaid, teamvalues.team.teamid)];
							teamvalues.filtered = FiltCol(persongroupedpersons[(area.area.areaid, teamvalues.team.teamid)]);
						}
						// Each area must have exactly one null-team row, which holds everyone
						// present in that area regardless of team.
						area.teamstats.Single(ts => (ts.team == null)).total = areagroupedpersons[area.area.areaid];
						area.teamstats.Single(ts => (ts.team == null)).filtered = FiltCol(areagroupedpersons[area.area.areaid]);
					}
				}

				// Overall team rows count presence across all areas. The null-team row receives
				// every present person.
				var teamgroupedpersons = persons.GroupBy(p => p.person.teamid).ToDefaultingDictionary(g => g.Key, g => g.Select(i => i.person).ToList(), defaultValue: null);
				foreach (var overallteamvalue in TotalValues.Where(v => v.team != null))
				{
					overallteamvalue.total = teamgroupedpersons[overallteamvalue.team.teamid];
					overallteamvalue.filtered = FiltCol(teamgroupedpersons[overallteamvalue.team.teamid]);
				}

				var all = persons.Select(pi => pi.person).ToList();
				TotalValues.Single(v => (v.team == null)).total = all;
				TotalValues.Single(v => (v.team == null)).filtered = FiltCol(all);

				// Applies the same rules as FillLastAuthentications in memory. For example, a
				// person with id 7 present in area 5 is kept when 7 is in personids and 5 is in
				// areaids, or when the person's state device or terminal is selected.
				List<person> FiltCol(IEnumerable<person> personlist)
				{
					if (personlist == null)
						return null;

					return personlist
						.Where(p => (personids.Contains((int)p.personid)))
						.Where(p => (areaids.Contains(p.personstate.toareaid))
							|| (p.personstate.authentdeviceid != null && authentdeviceids.Contains((int)p.personstate.authentdeviceid))
							|| (p.personstate.terminalbuttonid != null && terminalids.Contains(p.personstate.terminal_buttons.terminalid)))
						.ToList();
				}
			}
		}

		/// <summary>
		/// Builds the person id set as the union of selected teams, groups and persons, optionally
		/// narrowed by the name filter. Builds the area id set from selected areas plus the areas
		/// of selected zones, then refreshes both views.
		/// </summary>
		private void FillData()
		{
			HashSet<int?> personids = new HashSet<int?>();
			HashSet<int?> areaids;
			using (CsbehereDbContext csbdbc = new CsbehereDbContext())
			{
				// A null team adds a null person id, so authentications without a person also
				// match.
				if (teams.Contains(null))
				{
					personids.UnionWith(new int?[] { null });
				}
				int[] teamnrs = teams.Where(t => t != null).Select(t => (int)t.teamid).ToArray();
				personids.UnionWith(csbdbc.persons.Where(p => teamnrs.Contains(p.teamid)).Select(p => (int?)p.personid));

				// The null group adds a null id and every person whose group is unset.
				if (persongroups.Contains(null))
				{
					personids.UnionWith(new int?[] { null });
					personids.UnionWith(csbdbc.persons.Where(p => !p.persongroupid.HasValue).Select(p => (int?)p.personid));
				}
				int[] persongroupnrs = persongroups.Where(pg => pg != null).Select(pg => (int)pg.persongroupid).ToArray();
				personids.UnionWith(csbdbc.persons.Where(p => p.persongroupid != null && persongroupnrs.Contains((int)p.persongroupid)).Select(p => (int?)p.personid));

				// A null entry among selected persons contributes a null id.
				personids.UnionWith(persons.Select(p => (int?)(p?.personid)));

				// Intersection narrows the union. Selected ids {3, 7, null} with name matches {7,
				// 9} give {7}; the null id drops because the name query returns only real ids.
				if (!string.IsNullOrEmpty(PeopleStringFilter))
				{
					personids.IntersectWith(
						csbdbc.persons.Where(a => a.lastname.Contains(PeopleStringFilter) || a.firstname.Contains(PeopleStringFilter))
							.Select(p => (int?)p.personid));
				}

				areaids = new HashSet<int?>(areas.Select(a => (int?)a?.areaid));
				if (zones.Contains(null))
				{
					areaids.UnionWith(new int?[] { null });
				}
				// Relies on the zones' areas loaded by the Include in the constructor; zones
				// selected later must also carry their areas.
				areaids.UnionWith(zones
					.Where(z => z != null)
					.SelectMany(z => z.areas)
					.Select(a => (int?)a.areaid)
				);
			}
			// Device ids are the devices of selected controllers plus directly selected devices,
			// with Union removing duplicates.
			FillLastAuthentications(personids.ToArray(), areaids.ToArray(),
				controllers
					.SelectMany(c => c.authentdevices)
					.Select(a => a.authentdeviceid)
					.Union(authentdevices.Select(ad => ad.authentdeviceid))
				.ToArray(),
				terminals.Select(t => t.terminalid).ToArray());
			// Presence is matched per real person, so null ids are removed here.
			FillPresence(personids.Where(pid => pid.HasValue).Select(pid => pid.Value).ToArray(), areaids.ToArray(),
				controllers
					.SelectMany(c => c.authentdevices)
					.Select(a => a.authentdeviceid)
					.Union(authentdevices.Select(ad => ad.authentdeviceid))
				.ToArray(),
				terminals.Select(t => t.terminalid).ToArray());
		}

		/// <summary>
		/// Sends an open request to the button's controller by serial number. A null result means
		/// it failed, and the message callback has already shown why. Otherwise the button turns
		/// red and returns to its color after the returned number of milliseconds.
		/// </summary>
		private void OpenDoor(ControllerButton cb)
		{
			var controllerInfo = (ControllerInfo)cb.DataContext;
			ushort? returnValue = CalteTo.CSBehereSrvConnection.Instance.OpenLantavexDoor_HandleControllerNotConnected(
				controllerInfo.Controller.serialnr, 0, msg => MessageBox.Show(msg));
			if (!returnValue.HasValue)
			{
				return;
			}

			System.Windows.Media.Animation.Storyboard st = new System.Windows.Media.Animation.Storyboard();
			System.Windows.Media.Animation.ColorAnimation anim1 = new System.Windows.Media.Animation.ColorAnimation(System.Windows.Media.Colors.Red, new System.Windows.Duration(TimeSpan.FromMilliseconds(10)));
			System.Windows.Media.Animation.Storyboard.SetTarget(anim1, cb.But);
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(anim1, new PropertyPath("Background.Color"));
			st.Children.Add(anim1);
			// The return color is read before the storyboard starts, so the background must be a
			// SolidColorBrush or the cast throws. With a result of 3000, the button turns red
			// within 10 ms and turns back at 3000 ms.
			System.Windows.Media.Animation.ColorAnimation anim2 = new System.Windows.Media.Animation.ColorAnimation(((System.Windows.Media.SolidColorBrush)cb.But.Background).Color, new System.Windows.Duration(TimeSpan.FromMilliseconds(10)))
			{
				BeginTime = TimeSpan.FromMilliseconds(returnValue.Value),
			};
			System.Windows.Media.Animation.Storyboard.SetTarget(anim2, cb.But);
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(anim2, new PropertyPath("Background.Color"));
			st.Children.Add(anim2);
			st.Begin();
		}

		public ICommand SimulateAuthenticationCommand { get; }
		/// <summary>
		/// Blinks the first controller button without any server event, which exercises the same
		/// path an authentication takes.
		/// </summary>
		private void SimulateAuthentication()
		{
			var sourceController = ControllerInfos.FirstOrDefault();
			if (sourceController == null)
			{
				MessageBox.Show("no controller found!");
				return;
			}

			BlinkControllerId(sourceController.Controller.controllerid);
		}

		private bool _openPeopleList;
		/// <summary>
		/// Bound to the people pop-up; ShowPeople opens it and ClosePeopleList closes it.
		/// </summary>
		public bool OpenPeopleList
		{
			get { return _openPeopleList; }
			set { SetProperty(ref _openPeopleList, value); }
		}

		private List<JalnoTro.person> _selectedPeople;
		public List<JalnoTro.person> SelectedPeople
		{
			get { return _selectedPeople; }
			private set { SetProperty(ref _selectedPeople, value); }
		}

		private string _peopleListTitle;
		public string PeopleListTitle
		{
			get { return _peopleListTitle; }
			private set { SetProperty(ref _peopleListTitle, value); }
		}

		private void ShowPeople(List<JalnoTro.person> persons, string title)
		{
			// A null list becomes empty; people are sorted by last and first name.
			SelectedPeople = (persons ?? new List<JalnoTro.person>()).OrderBy(p => p.lastnamefirstname).ToList();
			PeopleListTitle = title;
			OpenPeopleList = true;
		}

		/// <summary>
		/// An empty string clears the name filter on the next FillData.
		/// </summary>
		private void StartSearch(string s)
		{
			PeopleStringFilter = s;
			FillData();
		}
	}
}
