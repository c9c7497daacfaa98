/*
 * Handles one day's block entry of a person: a vacation, or a holiday when PersonPresence.Vacation
 * is null. Edit, delete and authorize act only on a vacation, each loading it by id in its own
 * database context. On success each invokes VacationAddedOrChanged; for a holiday, edit and delete
 * show a message and authorize throws.
 */
using JalnoTro;
using MilaLio.Data;
using Lantavex.Base;
using Lantavex.UI.Generic;
using System.Linq;
using System;
using Csbehere.Modules.Vacations;
using System.Windows;
using System.Data.Entity;

namespace Csbehere.Data.Other
{
	public class PersonDayBlockPresence : PersonDayPresence
	{
		/// <summary>
		/// A vacation gives the person through its duty; a holiday has no vacation, so the value
		/// falls back to PersonId, which the creator has to set.
		/// </summary>
		protected override int _personID => PersonPresence.Vacation?.personduty.personid.NotNullFK() ?? PersonId;
		/// <summary>The person of the row, for a holiday, which has no Vacation.</summary>
		public int PersonId { get; set; }
		private RelayCommand<object> _endPresence;
		public override RelayCommand<object> EndPresence
		{
			// Ending does not apply to block entries: the command does nothing and its can-execute
			// check always returns false.
			get { return _endPresence ?? (_endPresence = new RelayCommand<object>(o => { }, (o) => { return false; })); }
		}

		public PersonDayBlockPresence(Interval day) : base(day)
		{
		}

		public WeakAction VacationAddedOrChanged { get; set; }

		public override void showEditDialog()
		{
			if (PersonPresence.Vacation == null)
			{
				MessageBox.Show("Svátek není možné individuálně upravovat.");
				return;
			}
			var db = new CsbehereDbContext();
			// The vacation is reloaded in this context so VacationVM edits and saves an entity the
			// context tracks.
			var vac = db.vacations.Single(v => v.vacationid == PersonPresence.Vacation.vacationid);
			var vm = new VacationVM(vac, db);
			// The callback fires only when the dialog is confirmed and saving with the overlap
			// check succeeds.
			if (vm.ShowEditDialog() && vm.SaveChangesAndCheckOverlap())
			{
				VacationAddedOrChanged?.Invoke();
			}
		}

		protected override void DeleteThisPresence()
		{
			if (PersonPresence?.Vacation == null)
			{
				MessageBox.Show("Svátek není možné individuálně smazat.");
				return;
			}
			using (var db = new CsbehereDbContext())
			{
				var vac = db.vacations.Single(vac_ => vac_.vacationid == PersonPresence.Vacation.vacationid);
				// Without the right to change other people's block entries, a person may still
				// delete their own vacation if it has no authorization yet.
				if (!db.CanPersonChangeBlockPresenceOfOtherPerson(App.LoggedPersonId, vac.personduty.personid.NotNullFK()))
				{
					if (App.LoggedPersonId != vac.personduty.personid)
					{
						MessageBox.Show("Nemáte oprávnění k úpravám blokových aktivit.");
						return;
					}
					if (vac.presauthid != null)
					{
						MessageBox.Show("Tato prezence již byla autorizována, nemůže být už smazána.");
						return;
					}
				}
				db.RemoveVacation(vac, App.LoggedPersonId);
				db.SaveChanges();
				VacationAddedOrChanged?.Invoke();
			}
		}

		protected override bool hasRights()
		{
			if (PersonPresence?.Vacation != null)
				return true;
			return false;
		}

		protected override void authorize()
		{
			if (PersonPresence?.Vacation == null)
				throw new ApplicationException("Nothing to authorize!");
			using (var db = new CsbehereDbContext())
			{
				if (!db.CanPersonChangeBlockPresenceOfOtherPerson(App.LoggedPersonId, PersonPresence.Vacation.personduty.personid.NotNullFK()))
				{
					MessageBox.Show("Nemáte oprávnění pro autorizaci prezence.");
					return;
				}
				// Only the vacation id is passed; the work time change id list is empty.
				db.TestAndAuthorizePresences(new int[0] { }, new int[1] { PersonPresence.Vacation.vacationid }, App.LoggedPersonId);
				VacationAddedOrChanged?.Invoke();
			}
		}

		public override bool IsAuthorizable => PersonPresence.Vacation != null && PersonPresence.AuthorizationState == AuthState.Unconfirmed;
	}
}
