/*
 * View model for listing one person's vacations, with add, edit and delete commands and a
 * date-range filter. writedirectlytodb picks the mode: in direct mode each change is saved right
 * away and VacationsModified is raised; otherwise changes stay in the shared context and the list.
 * AllVacations loads lazily and is dropped on a database change notification, so the next read
 * reloads it. Every add or remove on the list sets ItemChangedFlag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Lantavex.Base;
using Lantavex.UI.Generic;
using Csbehere.Modules.Vacations;
using Csbehere.Utils;
using Csbehere.commoncs;
using JalnoTro;
using System.Data.SqlClient;
using MilaLio.Utils;

namespace Csbehere.SpecificControls
{
	public class VacationEditVM : BaseModel
	{
		CsbehereDbContext dbctx;
		bool writedirectlytodb;
		public VacationEditVM(person person, CsbehereDbContext ctx, bool awritedirectlytodb)
		{
			dbctx = ctx;
			Person = person;
			writedirectlytodb = awritedirectlytodb;
			// Forces the first load so the list exists and is watched from construction.
			_ = AllVacations;
			if (person != null)
			{
				// No person means an empty list and no change notifications.
				DBStateMonitor.RegisterVacationChanged(vacationChanged, person.personid);
			}
		}

		private void AllVacations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ItemChangedFlag = true;
            RaisePropertyChanged(nameof(HasCheckedItems));
        }

		private void vacationChanged(SqlNotificationEventArgs obj)
		{
			// Only Change notifications drop the cached list; other notification types leave it
			// alone.
			if (obj.Type == SqlNotificationType.Change)
			{
				_allVacations = null;
				// Bindings re-read AllVacations after this event, which triggers the reload.
				RaisePropertyChanged(nameof(AllVacations));
			}
		}

		public person Person { get; private set; }
        /// <summary>
        /// Reads through AllVacations, so a list dropped by a change notification is rebuilt first.
        /// </summary>
        public bool HasCheckedItems =>  AllVacations.Count > 0;

        bool _modelChanged;
		public bool ItemChangedFlag
		{
			get => _modelChanged;
			set => SetProperty(ref _modelChanged, value);
		}

		DateTime? _intervalFrom;
		public DateTime? IntervalFrom
		{
			get => _intervalFrom;
			set
			{
				// SetProperty returns true only for a new value, so the filter refreshes only on
				// real changes.
				if (SetProperty(ref _intervalFrom, value)) refilter();
			}
		}
		DateTime? _intervalTo;
		public DateTime? IntervalTo
		{
			get => _intervalTo;
			set
			{
				if (SetProperty(ref _intervalTo, value)) refilter();
			}
		}

		void refilter()
		{
			// Raising FilterDate makes bound views fetch the predicate again and re-filter with
			// the new bounds.
			RaisePropertyChanged(nameof(FilterDate));
		}

		public event EventHandler<VacationEventArgs> __onVacationsModifiedInternal;
		/// <summary>
		/// Handlers are held through WeakEventManager under the internal event's name, so
		/// subscribers are not kept alive by this view model.
		/// </summary>
		public event EventHandler<VacationEventArgs> VacationsModified
		{
			add => WeakEventManager<VacationEditVM, VacationEventArgs>.AddHandler(this, nameof(__onVacationsModifiedInternal), value);
			remove => WeakEventManager<VacationEditVM, VacationEventArgs>.RemoveHandler(this, nameof(__onVacationsModifiedInternal), value);
		}
		RelayCommand _addVacation;
		public RelayCommand AddVacation => _addVacation ?? (_addVacation = new RelayCommand(DoAddVacation));
		RelayCommand<vacationex> _editVacation;
		public RelayCommand<vacationex> EditVacation => _editVacation ?? (_editVacation = new RelayCommand<vacationex>(DoEditVacation));
        RelayCommand<vacationex> _deleteVacation;
		public RelayCommand<vacationex> DeleteVacation => _deleteVacation ?? (_deleteVacation = new RelayCommand<vacationex>(DoDeleteVacation));
        ObservableCollection<vacationex> _allVacations;
		/// <summary>
		/// Inner join with vacationinfoes, so a vacation without an info row is left out; rows are
		/// ordered by start date, then start time.
		/// </summary>
		public ObservableCollection<vacationex> AllVacations => _allVacations ?? (_allVacations = watched(
            Person == null ? new ObservableCollection<vacationex>() :
				new ObservableCollection<vacationex>
                (dbctx.vacations.Where(v => v.personduty.personid == Person.personid)
				.Join(dbctx.vacationinfoes, v => v.vacationid, vi => vi.vacationid, (v, vi) => new { v, vi })
				.OrderBy(v => v.v.datefrom)
				.ThenBy(v => v.v.timefrom)
				.Select(v => new vacationex() { vacation = v.v, daycount = (double)v.vi.daycount, __activity = v.v.activity }))));

		/// <summary>
		/// Hooks every newly built list, including reloads, to the change flag.
		/// </summary>
		private ObservableCollection<vacationex> watched(ObservableCollection<vacationex> c)
		{
			c.CollectionChanged += AllVacations_CollectionChanged;
			return c;
		}

		private void DoAddVacation()
		{
			// In direct mode a save would also write unrelated pending changes in the shared
			// context, so the command refuses when any exist.
			if (writedirectlytodb && dbctx.ChangeTracker.HasChanges())
			{
				throw new InvalidOperationException("Not saved changes in database context - editing vacation not possible!");
			}
			var vm = new VacationVM(dbctx, Person, DateTime.Now.Date);
            if (vm.ShowAddDialog(out vacationex v))
			{
                if (writedirectlytodb)
                {
					if (vm.SaveChangesAndCheckOverlap())
                    {
                        __onVacationsModifiedInternal?.Invoke(this, new VacationEventArgs(vm.Vacation));
                    }
                }
                else AllVacations.Add(v);
            }
		}

		private void DoEditVacation(vacationex vacationex)
		{
			if (writedirectlytodb && dbctx.ChangeTracker.HasChanges())
			{
				throw new InvalidOperationException("Not saved changes in database context - editing vacation not possible!");
			}
			var vm = new VacationVM(vacationex.vacation, dbctx);
			// In buffered mode the dialog's edits stay on the tracked entity without saving.
			if (vm.ShowEditDialog() && writedirectlytodb)
			{
				if (vm.SaveChangesAndCheckOverlap())
				{
					__onVacationsModifiedInternal?.Invoke(this, new VacationEventArgs(vacationex.vacation));
				}
			}
		}

		private void DoDeleteVacation(vacationex v)
		{
			if (writedirectlytodb && dbctx.ChangeTracker.HasChanges())
			{
				throw new InvalidOperationException("Not saved changes in database context - editing vacation not possible!");
			}
			// A user without rights over the person's block presence may delete only their own
			// vacations that are not yet authorized.
			if (!dbctx.CanPersonChangeBlockPresenceOfOtherPerson(App.LoggedPersonId, Person.personid))
			{
				if (App.LoggedPersonId != Person.personid)
				{
					System.Windows.MessageBox.Show("Nemáte oprávnění k úpravám blokových aktivit.");
					return;
				}
				if (v.vacation.presauthid != null)
				{
					System.Windows.MessageBox.Show("Tato prezence již byla autorizována, nemůže být už smazána.");
					return;
				}
			}
            // Only direct mode asks for confirmation before deleting and saving.
            if (writedirectlytodb)
            {
                if (MessageBox.Show($"Opravdu si přejete smazat tuto blokovou prezenci ({v.vacation.activity.name} od {v.vacation.datefrom.ToShortDateString()} na {v.daycount} dní)?", "Smazání blokové prezence", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
					_delete();
                    dbctx.SaveChanges();
                    __onVacationsModifiedInternal?.Invoke(this, new VacationEventArgs(v.vacation));
                }
            }
			else
			{
				_delete();
			}
			// Removes the vacation from the navigation collection, the context and the visible
			// list; the list removal also sets ItemChangedFlag.
			void _delete()
			{
				v.vacation.personduty.vacations.Remove(v.vacation);
				dbctx.RemoveVacation(v.vacation, App.LoggedPersonId);
				AllVacations.Remove(v);
			}
		}

		public Predicate<object> FilterDate => (obj) =>
		{
			// The cast throws for any item that is not a vacationex.
			var v = ((vacationex)obj).vacation;
			return v.datefrom.IsInInterval(v.dateto, _intervalFrom, _intervalTo);
		};
	}
}
