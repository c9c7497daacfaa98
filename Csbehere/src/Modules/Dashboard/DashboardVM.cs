/*
 * View model for the dashboard of the signed-in person: today's presence, a month presence grid,
 * balances, people present and absent, and devices the user can pass through. Refresh rebuilds
 * everything from a new database context, queuing most queries with Z.EntityFramework.Plus Future
 * so that pending queries run together in one batch when the first result is read. That context is
 * kept in _dbctx and shared with VacationEditVM and AbsentPeopleVM until the next Refresh or
 * Dispose replaces or releases it. Database change notifications trigger a full Refresh on the UI
 * thread. Server authentication events instead add or remove a single person in the present list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using MilaLio.Data;
using MilaLio.Utils;
using Csbehere.Utils;
using Z.EntityFramework.Plus;
using CalteTo;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.commoncs;
using Csbehere.Data.Other;
using Csbehere.SpecificControls;
using Csbehere.Modules.MyWorkTimeChanges;
using SharpVectors.Converters;
using MilaLio;

namespace Csbehere.Modules.Dashboard
{
  internal sealed class DashboardVM : VMBase, IHasContextButtons, IRefreshable, IDisposable
  {

    public DashboardVM()
    {
      // The presence grid starts on the current month and the statistics on the previous one, e.g.
      // on 15 March the grid covers March and the statistics cover February.
      SelectedMonthPresenceDate = DateTime.Today.StartOfMonth();
      SelectedMonthStatDate = DateTime.Today.StartOfMonth().AddMonths(-1);

      if (App.LoggedPersonId.HasValue)
      {
        // Presence and vacation changes share one handler, so either kind of change causes a full
        // Refresh.
        DBStateMonitor.RegisterPresenceChanged(presenceChanged, App.LoggedPersonId.Value);
        DBStateMonitor.RegisterVacationChanged(presenceChanged, App.LoggedPersonId.Value);
      }

      CSBehereSrvConnection.Instance.OnAuthentication += ServerConnections_OnAuthentication;

      // Refresh sets up _presentPeopleFilter and _absentPeople, which the filter setters and the
      // authentication handler rely on afterwards.
      Refresh();
    }


    public void Refresh()
    {
      // The previous AbsentPeopleVM and context are released before a new context is created, so
      // entities from an earlier Refresh are no longer tracked.
      _absentPeople?.Dispose();
      _dbctx?.Dispose();
      _dbctx = new CsbehereDbContext();



      var dayfrom = DateTime.Today;
      var dayto = dayfrom.AddDays(1);
      // Only persons whose state has an area are counted as present; the query is deferred and
      // runs with the other futures.
      var presentPeople = _dbctx.GetVisiblePersons(App.LoggedPersonId).Include(p => p.personduties).Select(p => p.personstate).Where(p => p.area != null).Future();

      if (App.LoggedPersonId.HasValue)
      {
        // Its result is discarded; it only adds all areas to the context's tracked entities in the
        // same batch.
        _dbctx.areas.Future();
        var futureAuthDevices = _dbctx.personswdevices.Where(psd => psd.personid == App.LoggedPersonId.Value).Select(psd => psd.authentdevice).Future();
        var canAccessDesktop = _dbctx.person_allroles.Where(p => p.personid == App.LoggedPersonId.Value && p.swaccess_desktop).DeferredAny().FutureValue();
        var personArea = _dbctx.personstates.Where(ps => ps.personid == App.LoggedPersonId).Select(ps => ps.area).DeferredSingleOrDefault().FutureValue();


        var person = _dbctx.persons.Include(p => p.team).DeferredSingle(p => p.personid == App.LoggedPersonId).FutureValue();
        var presenceComputer = new PresenceComputer(_dbctx, dayfrom, dayto, new[] { App.LoggedPersonId.Value });


        // The computer covers a single person, so at most one result is expected; when there is
        // none, an empty sequence is used instead.
        var todaypresyAndPause = PresenceUtils.FindPresenceAndPauses(presenceComputer).SingleOrDefault();
        var todaypresence = todaypresyAndPause?.Presence.Select(pres => new PersonDayPassPresence(new Interval(dayfrom, dayto)) { PersonPresence = pres }) ?? Enumerable.Empty<PersonDayPassPresence>();

        var todayholy = PresenceGridUtils.FindHolidayPresence(presenceComputer).SingleOrDefault();
        var todayholypresence = todayholy?.Presence.Select(pres => new PersonDayBlockPresence(new Interval(dayfrom, dayto)) { PersonPresence = pres, PersonId = App.LoggedPersonId.Value }) ?? Enumerable.Empty<PersonDayBlockPresence>();

        CurrentItem = person.Value;

        CurrentPersonDay = new PersonDayVM(new ObservableCollection<PersonDayPassPresence>(todaypresence), new ObservableCollection<PersonDayBlockPresence>(todayholypresence), CurrentItem, new Interval(dayfrom, dayto))
        {
          Shifts = presenceComputer.personshifts[CurrentItem.personid]
        };


        todaypresences = PresenceUtils.computecombinedpresence(presenceComputer).ToList();

        // Devices are offered only if at least one of the person's roles grants desktop access;
        // otherwise the list is empty.
        AvailableDevices = canAccessDesktop.Value ? futureAuthDevices.ToList() : Enumerable.Empty<authentdevice>();
        Area = personArea.Value;

        // The month balance runs from the first of the month to yesterday, so today's unfinished
        // day is left out.
        Balance = PresenceUtils.computepersonbalance(_dbctx, DateTime.Today.StartOfMonth(), DateTime.Today.AddDays(-1), App.LoggedPersonId.Value);

      }
      else
      {
        // With no signed-in person, every device of the PC technology type is offered, with its
        // target area loaded.
        var availableDevices = _dbctx.authentdevices.Where(ad => ad.devicetechid == authentdevice.DEVICETECH_PC).Include(ad => ad.toarea).Future();

        CurrentItem = null;
        CurrentPersonDay = null;
        todaypresences = new List<combinedpresences>();
        AvailableDevices = availableDevices.ToList();
        Area = null;
        Balance = TimeSpan.Zero;
      }

      ComputeSelectedMonthPresence();
      ComputeSelectedMonthStat(_dbctx);

      PresentPeople = presentPeople.ToList();






      // The list built above is wrapped in its default view, so this one view performs both
      // sorting and filtering for the bound UI.
      _presentPeopleFilter = CollectionViewSource.GetDefaultView(_presentPeople) as ListCollectionView;
      _presentPeopleFilter.CustomSort = AbsentPeopleVM.StateSortComparer;
      _presentPeopleFilter.Filter = obj =>
      {
        var ps = (personstate)obj;

        // When no person is signed in, CurrentItem?.teamid is null and only people without a team
        // pass this filter.
        if (_filterTeamOnly && ps.person.teamid != CurrentItem?.teamid)
        {
          return false;
        }

        // A duty counts if it started today or earlier and either has no end or ends today or
        // later, e.g. a duty from the 1st to the 10th still passes on the 10th.
        if (_filterHasDuty && !ps.person.personduties.Any(pd => pd.fromdate <= DateTime.Today && (pd.todate == null || pd.todate >= DateTime.Today)))
        {
          return false;
        }

        return true;
      };

      Vacations = new VacationEditVM(CurrentItem, _dbctx, true);

      // The initializer runs before the field is reassigned, so it copies the team filter from the
      // previous (already disposed) instance; on the first Refresh it is false.
      _absentPeople = new AbsentPeopleVM(_dbctx, CurrentItem)
      {
        FilterTeamOnly = _absentPeople?.FilterTeamOnly ?? false
      };

      // AbsentPeople has no setter that raises notifications, so the change is announced here.
      RaisePropertyChanged(nameof(AbsentPeople));


    }
    private ICollection<personstate> _presentPeople;
    private IEnumerable<authentdevice> _swDevices;
    private List<combinedpresences> todaypresences;
    private bool _filterTeamOnly;
    private PersonDayVM _currentItemDay;
    private PresenceGridVM _currentItemMonth;
    private TimeSpan _balance;
    private VacationEditVM _vacations;
    private area _area;

    private DateTime _selectedMonthPresenceDate;
    private DateTime _selectedMonthStatDate;
    private TimeSpan _SelectedMonthStatSaldo;

    private CsbehereDbContext _dbctx;
    private AbsentPeopleVM _absentPeople;
    private ButtonData[] _contextButtons;
    private bool isIdisposed;


    public RelayCommand<authentdevice> EnterCommand => _enterCommand ?? (_enterCommand = new RelayCommand<authentdevice>(passDevice));

    








    public ICollection<personstate> PresentPeople
    {
      get => _presentPeople;
      private set => SetProperty(ref _presentPeople, value);
    }


    public IEnumerable<authentdevice> AvailableDevices
    {
      get => _swDevices;
      private set
      {
        // HasDevicesAvailable is derived from this list, so its notification is raised only when
        // the list actually changes.
        if (SetProperty(ref _swDevices, value)) { RaisePropertyChanged(nameof(HasDevicesAvailable)); }
      }
    }


    public bool FilterTeamOnly
    {
      get => _filterTeamOnly;
      set
      {
        if (SetProperty(ref _filterTeamOnly, value))
        {
          // The filter lambda reads the field at evaluation time, so the view has to be refreshed
          // to apply the new value.
          _presentPeopleFilter.Refresh();
        }
      }
    }


    public bool FilterHasDuty
    {
      get => _filterHasDuty;
      set
      {
        if (SetProperty(ref _filterHasDuty, value))
        {
          _presentPeopleFilter.Refresh();
        }
      }
    }





    public PersonDayVM CurrentPersonDay
    {
      get => _currentItemDay;
      set => SetProperty(ref _currentItemDay, value);
    }



    public PresenceGridVM SelectedPersonPresenceMonth
    {
      get => _currentItemMonth;
      internal set => SetProperty(ref _currentItemMonth, value);
    }

    public TimeSpan Balance
    {
      get => _balance;
      internal set => SetProperty(ref _balance, value);
    }


    /// <summary>
    /// This value is computed on every read and raises no notification by itself;
    /// UpdateTodayPresence lets callers ask bindings to read it again.
    /// </summary>
    public TimeSpan TodayPresenceRounded
    {
      // Adds up getlength for today over every presence interval of every combined presence.
      get { return todaypresences.Sum(p => p.presence.Sum(pr => pr.getlength(DateTime.Today))); }
    }


    public bool HasDevicesAvailable => AvailableDevices.Any();


    public VacationEditVM Vacations
    {
      get => _vacations;
      set => SetProperty(ref _vacations, value);
    }

    public area Area
    {
      get => _area;
      set => SetProperty(ref _area, value);
    }

    public person CurrentItem { get; private set; }


    public DateTime SelectedMonthPresenceDate
    {
      get => _selectedMonthPresenceDate;
      // The grid is rebuilt on every assignment, even when the date is unchanged.
      set
      {
        SetProperty(ref _selectedMonthPresenceDate, value);
        ComputeSelectedMonthPresence();
      }
    }


    public DateTime SelectedMonthStatDate
    {
      get => _selectedMonthStatDate;
      set
      {
        if (_selectedMonthStatDate != value)
        {
          _selectedMonthStatDate = value;

          // The statistics for a newly chosen month use a short-lived context that is disposed
          // right after the computation.
          using (var dbctx = new CsbehereDbContext())
          {
            ComputeSelectedMonthStat(dbctx);
          }
        }
      }
    }



    public TimeSpan SelectedMonthStatSaldo
    {
      get => _SelectedMonthStatSaldo;
      internal set => SetProperty(ref _SelectedMonthStatSaldo, value);
    }


    private void passDevice(authentdevice ad)
    {
      // The message is shown only when the server call ran and refused the pass; a call that did
      // not run shows nothing here.
      var (executed, passIsAuthenticated) = ServerAccess.InvokeNoThrow(cbha => cbha.TryPassSWDevice(ad.authentdeviceid, AuthType.PcAuth));
      if (executed && !passIsAuthenticated)
      {
        MessageBox.Show("Průchod se nezdařil (máte přístup k zařízení?)");
      }
    }


    private void ComputeSelectedMonthStat(CsbehereDbContext ctx)
    {
      // The range runs from the first to the last day of the chosen month, e.g. 1 Feb to 28 Feb (1
      // March minus one day) in a non-leap year.
      if (App.LoggedPersonId.HasValue)
        SelectedMonthStatSaldo = PresenceUtils.computepersonbalance(ctx, SelectedMonthStatDate, SelectedMonthStatDate.AddMonths(1).AddDays(-1), App.LoggedPersonId.Value);
      else
        SelectedMonthStatSaldo = TimeSpan.Zero;
    }

    private void ComputeSelectedMonthPresence()
    {
      if (App.LoggedPersonId.HasValue)
      {
        // The interval runs from the first of the month to the first of the next month.
        SelectedPersonPresenceMonth = new PresenceGridVM(new[] { App.LoggedPersonId.Value }, new Interval(SelectedMonthPresenceDate, SelectedMonthPresenceDate.AddMonths(1)));
      }
      else
      {
        SelectedPersonPresenceMonth = null;
      }
    }


    public  AbsentPeopleVM AbsentPeople => _absentPeople;


    private bool _filterHasDuty = true;
    private RelayCommand<authentdevice> _enterCommand;
    private ListCollectionView _presentPeopleFilter;

    public string GenericTitle { get; } = (string)Application.Current.FindResource("Label_dashboard");

    public string TabTitle { get; } = (string)Application.Current.FindResource("Label_dashboard");


    /// <summary>
    /// Updates only the present-people list when the server reports a pass; the authentication is
    /// read through its own context, and any error reading it leaves the list unchanged.
    /// </summary>
    private void ServerConnections_OnAuthentication(object sender, AuthenticationEventArgs e)
    {
      authentication authinfo;
      try
      {
        using (var ctx = new CsbehereDbContext())
        {
          authinfo = ctx.authentications.SingleOrDefault(a => a.authenticationid == e.AuthenticationID);
        }
      }
      catch { return; }


      if (authinfo != null && authinfo.accepted)
      {
        if (authinfo.personid != null)
        {

          // An accepted pass with a target area puts the person into the present list; one without
          // a target area removes them.
          if (authinfo.toareaid != null)
          {
            // With no signed-in person everybody is visible, as in the list that Refresh loads.
            var newperson = CurrentItem == null
              ? _dbctx.personstates.Include(ps => ps.person).Include(ps => ps.area).SingleOrDefault(ps => ps.personid == authinfo.personid)
              : _dbctx.visiblepersons.Include(vp => vp.relatedperson.personstate.person).Include(vp => vp.relatedperson.personstate.area)
              .SingleOrDefault(vp => vp.masterpersonid == CurrentItem.personid && vp.relatedpersonid == authinfo.personid)?.relatedperson?.personstate;

            if (newperson != null)
            {
              // Reload replaces the tracked values with current database values, because the
              // shared context may still hold the person's state from the last Refresh.
              _dbctx.Entry(newperson).Reload();

              // The check keeps a person from being listed twice when several passes arrive for
              // them.
              if (!PresentPeople.Any(ap => ap.personid == newperson?.personid))
              {
                PresentPeople.Add(newperson);
              }
            }
          }
          else
          {
            PresentPeople.Remove(PresentPeople.SingleOrDefault(ps => ps.personid == authinfo.personid));
          }

          // The view is refreshed so that the added or removed person is sorted and filtered like
          // the rest.
          _presentPeopleFilter.Refresh();
        }
      }
    }

    private void presenceChanged(SqlNotificationEventArgs obj)
    {
      // Only notifications of the Change type cause a reload; other notification types are
      // ignored.
      if (obj.Type == SqlNotificationType.Change)
      {
        // Dispatcher.Invoke runs Refresh on the UI thread and blocks the notifying thread until it
        // finishes.
        Application.Current.Dispatcher.Invoke(() => Refresh());
      }
    }


    /// <summary>
    /// The buttons are built once, on first access, and then reused; Refresh is also bound to F5.
    /// </summary>
    public IEnumerable<ButtonData> ContextButtons => _contextButtons ?? (_contextButtons = new[]
    {
      new ButtonData{ Action = Refresh, Label = "Aktualizovat", Drawing = (Drawing)Application.Current.FindResource("DG_Refresh"), Key = Key.F5 },

      new ButtonData{ Action = ShowMyWtcs, Label = "Změny prezence", Image =  (DrawingImage)Application.Current.FindResource("_186_list_numberedDrawingImage") }
    });





    internal void UpdateTodayPresence()
    {
      RaisePropertyChanged(nameof(TodayPresenceRounded));
    }




    private void ShowMyWtcs()
    {
      DocumentManager.FindOrCreateDocument_DDC<MyWorkTimeChangesV>();
    }


    public void Dispose()
    {
      // The flag makes repeated Dispose calls do nothing after the first.
      if (!isIdisposed)
      {
        // Unsubscribing lets the server connection drop its reference to this view model.
        CSBehereSrvConnection.Instance.OnAuthentication -= ServerConnections_OnAuthentication;
        _absentPeople?.Dispose();
        _dbctx?.Dispose();

        isIdisposed = true;
      }
    }

  }
}
