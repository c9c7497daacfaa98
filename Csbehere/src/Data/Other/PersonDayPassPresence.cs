/*
 * Handles one day's pass presence of a person: editing, ending, deleting and authorizing it. Edit
 * and end both go through InternalShowEditDialog, and end asks for the end time to be filled. A
 * successful change invokes PassPresenceAddedOrChanged, while a refusal shows a message and skips
 * it.
 */
using Csbehere.Modules.MonthOverview;
using MilaLio.Data;
using MilaLio.Modules;
using Lantavex.Base;
using Lantavex.UI.Generic;
using System;
using System.Linq;
using System.Windows;

namespace Csbehere.Data.Other
{
	public class PersonDayPassPresence : PersonDayPresence
	{
		public PersonDayPassPresence(Interval day) : base(day)
		{
		}

		private RelayCommand<object> _endPresence;
		public override RelayCommand<object> EndPresence
		{
			get { return _endPresence ?? (_endPresence = new RelayCommand<object>(o => InternalShowEditDialog(true))); }
		}

		public WeakAction PassPresenceAddedOrChanged { get; set; }

		private void InternalShowEditDialog(bool fillEnd)
		{
			EditPresenceDialog window1 = new EditPresenceDialog();
			// An open presence gets DateTime.Now as a temporary end so the dialog shows a closed
			// interval. originalTo undoes this on cancel, on missing rights or on an already
			// authorized presence, while a successful save keeps the changed interval.
			var originalTo = PersonPresence.Interval.To;
			if (PersonPresence.IsOpen)
				PersonPresence.Interval.To = DateTime.Now;
			EditPresenceDialogVM vm = new EditPresenceDialogVM(PersonPresence, fillEnd);
			window1.DataContext = vm;
			if (vm.CanEdit)
			{
				if (window1.ShowDialog() == true)
				{
					try
					{
						vm.Save();
					}
					catch (PresenceAlreadyAuthorizedException)
					{
						PersonPresence.Interval.To = originalTo;
						MessageBox.Show("Požadovaná úprava by pozměnila už autorizovanou prezenci.", "Úprava zamítnuta");
						return;
					}
					PassPresenceAddedOrChanged?.Invoke();
				}
				else
					PersonPresence.Interval.To = originalTo;
			}
			else
			{
				PersonPresence.Interval.To = originalTo;
				MessageBox.Show("Chybí oprávnění k úpravě prezence.");
			}
		}

		public override void showEditDialog()
		{
			InternalShowEditDialog(false);
		}

		protected override void DeleteThisPresence()
		{
			// The delete call finds the presence by its start authentication id, so a presence
			// without one cannot be deleted.
			if (PersonPresence.Presence.startauthentication == null)
			{
				//prázdné prezence nelze smazat
				MessageBox.Show("Vybraná prezence je vypočtená, nelze ji tedy smazat.");
				return;
			}
			if (!PersonPresence.CanByEditedBy(App.LoggedPersonId))
			{
				MessageBox.Show("Chybí oprávnění ke smazání prezence.");
				return;
			}

			using (var db = new JalnoTro.CsbehereDbContext())
			{
				try
				{
					db.deletepresence(App.LoggedPersonId, PersonPresence.Presence.startauthentication.authenticationid, JalnoTro.WorkTimeChangeType.FullPresenceChange);
				}
				catch (Exception ex)
				{
					// Only the already-authorized refusal becomes a message; any other database
					// error is rethrown and the callback is skipped.
					if (PresenceAlreadyAuthorizedException.IsExceptionAlreadyAuthorizedException(ex))
					{
						MessageBox.Show("Požadovaná úprava by pozměnila už autorizovanou prezenci.", "Úprava zamítnuta");
						return;
					}
					else throw;
				}
			}
			PassPresenceAddedOrChanged?.Invoke();
		}


		protected override bool hasRights()
		{
			// Pass presences pass this check unconditionally; the permission checks happen in the
			// delete and authorize paths and through the dialog model's CanEdit.
			return true;
		}

		protected override void authorize()
		{
			using (var db = new JalnoTro.CsbehereDbContext())
			{
				if (!db.CanPersonChangePassPresenceOfOtherPerson(App.LoggedPersonId, _personID))
				{
					MessageBox.Show("Nemáte oprávnění pro autorizaci prezence.");
					return;
				}
				// Authorizes the work time change ids of this presence with an empty vacation id
				// list, the reverse of the block presence case.
				db.TestAndAuthorizePresences(PersonPresence.GetWorkTimeChangesToAuthorize().Select(wtc => wtc.worktimechangeid).ToArray(), new int[0] { }, App.LoggedPersonId);
			}
			PassPresenceAddedOrChanged?.Invoke();
		}

		public override bool IsAuthorizable => PersonPresence.IsPassPresenceAuthorizable();

		protected override int _personID => PersonPresence.Presence.personid;
	}
}
