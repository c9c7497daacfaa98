/*
 * Deletes the logged person's most recent work-time change through the context's
 * deletelastworktimechange call inside a transaction, and checks that the deleted id is the change
 * the caller passed in. It commits only when the ids match. Otherwise it returns false with Czech
 * message text and a caption for a message box. When all goes well both out strings are null and
 * the result is true.
 */
using System;
using System.Windows;
using MilaLio.Modules;
using JalnoTro;
using System.Data.Entity;
using MilaLio.Const;

namespace MilaLio.Modules
{
	public static class MyWorkTimeChangesUtils
	{

		#region Util Methods


		public static bool CancelLast(CsbehereDbContext dbctx, worktimechange wtc, int loggedPersonId, 
			out string messageBoxText, out string caption)
		{
			try
			{

				using (var ts = dbctx.BeginTransaction())
				{

					// proc - mazat muze jen posledni probihajici hraniciznu

					var delid = dbctx.deletelastworktimechange(loggedPersonId);

					// A null id means nothing was deleted. A different id means another change was
					// the latest. In both cases the method returns before Commit, so the
					// transaction is disposed uncommitted.
					if (delid == null)
					{
						messageBoxText = "Někdo již tuto změnu prezence smazal";
						caption = "Úprava zamítnuta";
						return false;
					}
					else if (delid.Value != wtc.worktimechangeid )
					{
						messageBoxText = "Mazaná změna už není poslední změna prezence "
							 + "(v mezičase někdo již tuto změnu smazal nebo vytvořil jinou změnu prezence)";
						caption = "Úprava zamítnuta";
						return false;
					}

					ts.Commit();
				}

			}
			catch (Exception ex)
			{
				// Only the already-authorized SQL error becomes a refusal message. Every other
				// exception is rethrown unchanged.
				if (PresenceAlreadyAuthorizedException.IsExceptionAlreadyAuthorizedException(ex))
				{
					messageBoxText = "Změna pracovní doby je už autorizována.";
					caption = "Úprava zamítnuta";
					return false;
				}
				else
				{
					throw;
				}
			}

			messageBoxText = null;
			caption = null;
			return true;
		}


		#endregion // Util Methods


	}
}
