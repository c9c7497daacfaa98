/*
 * Backs the Bakaláři integration screen. It holds the integration settings object, loads teams and
 * person groups for the pickers, and offers two commands. Import checks the credentials, loads
 * people from the service, shows a mapping dialog for their distinct class names, then imports
 * them and shows the log. Export queries recent authentications from the database and uploads
 * them. PwdHelper converts passwords between plain strings and SecureString.
 */
using Csbehere.Dialogs.ExceptionViewer;
using Csbehere.Modules;
using JalnoTro;
using CSBeHereReports;
using ImportExportLib;
using ImportExportLib.Bakalari;
using ImportExportLib.Bakalari.EntityTypes;
using static ImportExportLib.Import;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using Lantavex.Base;
using Lantavex.UI.Generic;

namespace BakalariAddin
{
	public static class PwdHelper
	{
		/// <summary>
		/// Appends the characters one at a time, then seals the result with MakeReadOnly so it
		/// cannot be changed afterwards.
		/// </summary>
		public static SecureString Secure(this string str)
		{
			var result = new SecureString();
			foreach (var c in str)
				result.AppendChar(c);
			result.MakeReadOnly();
			return result;
		}
		/// <summary>
		/// Copies the secret into an unmanaged UTF-16 buffer and builds a managed string from it.
		/// The finally block zeroes and frees the buffer even if the conversion throws.
		/// </summary>
		public static string Unsecure(this SecureString sstring)
		{
			IntPtr unmanagedString = IntPtr.Zero;
			try
			{
				unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(sstring);
				return Marshal.PtrToStringUni(unmanagedString);
			}
			finally
			{
				Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
			}
		}
	}
		public class BakalariIntegrationManagementVM : DBBasedVM_WithNotifications
	{
		public override string TabTitle { get { return "Integrace systému Bakaláři"; } }

		public BakalariCtx bakalarictx { get; }

		public BakalariIntegrationManagementVM()
		{
			// The settings object and both lists use the base class's database context. The lists
			// are loaded once, so teams or groups added later appear only in a new view model.
			bakalarictx = new BakalariCtx(dbctx);
			AllTeams = dbctx.teams.OrderBy(t => t.name).ToList();
			AllPersonGroups = dbctx.persongroups.OrderBy(pg => pg.name).ToList();
		}

		bool _importRunning;
		RelayCommand _syncCommand;
		/// <summary>
		/// Created lazily, once. Import is enabled only while the pupils, teachers and ambiguous
		/// teams are all chosen and no import is running. The flag is cleared in finally even when
		/// ImportPeople throws.
		/// </summary>
		public RelayCommand SyncCommand => _syncCommand ??
		  (_syncCommand = new RelayCommand(() => { _importRunning = true; 
				try { ImportPeople(); }
				finally { _importRunning = false; }
			}, () => bakalarictx.PupilsTeam != null && bakalarictx.TeachersTeam != null && bakalarictx.AmbiguousTeam != null && !_importRunning));

		bool _exportRunning;
		RelayCommand _exportPresenceCommand;
		/// <summary>
		/// The running flag covers only the upload step inside ExportAuthentications, not the
		/// credential check or the database query before it.
		/// </summary>
		public RelayCommand ExportPresenceCommand => _exportPresenceCommand ?? (_exportPresenceCommand = new RelayCommand(async () => { await ExportAuthentications(); }, () => !_exportRunning));

		public List<team> AllTeams { get; }
		public List<persongroup> AllPersonGroups { get; }
		/// <summary>
		/// Pairs each chip import format with its display label for the picker.
		/// </summary>
		public static KeyValueList<ChipImportFormat, string> ChipImportFormats { get; } = new KeyValueList<ChipImportFormat, string>()
		{
			{ChipImportFormat.MIVEZO_EM,"MIVEZO EM"},
			{ChipImportFormat.MIVEZO_general,"MIVEZO obecný"},
			{ChipImportFormat.Hex,"Hex Mifare"}
		};

		public async Task ExportAuthentications()
		{
			// Uses the settings object's own validity check, whereas ImportPeople tests the three
			// credential fields directly.
			if(!bakalarictx.ConnectionDataValid())
			{
				MessageBox.Show("Chybí přihlašovací údaje k systému Bakaláři");
				return;
			}
			IEnumerable<IAuthentication> auths;
			// The window ends now and starts DaysToExport days earlier. For example, a value of 7
			// at 14:00 covers 14:00 seven days ago up to the current time.
			using (var dbctx = new CsbehereDbContext())
			 auths = ImportExportLib.PresenceExport.QueryAuthentications(dbctx, DateTime.Now.AddDays(-bakalarictx.DaysToExport), DateTime.Now);

			if(!auths.Any())
			{
				MessageBox.Show("Žádné průchody k exportování");
				return;
			}

			string result;
			// The service context is built from the stored credentials and is disposed when the
			// block ends, after success or failure.
			using (var bctx = new BakalariContext(bakalarictx.APIURL, bakalarictx.APIUser, bakalarictx.APIPassword))
			{
				try
				{
					// The inner finally clears the flag before the outer catch reports the error,
					// so the command is re-enabled either way.
					_exportRunning = true;
					try
					{
						result = await bctx.PrepareAndUploadPresence(bakalarictx, auths, Csbehere.App.LoggedPersonId);
					}
					finally { _exportRunning = false; }
				}
				catch (Exception ex)
				{
					// On failure the user sees the exception along with the number of records
					// meant for export, and no success message follows.
					ExceptionViewerPrompt.PromptUser(ex, ex.ToString(), $"Nepodařilo se exportovat {auths.Count()} průchodů");
					return;
				}
			}
			MessageBox.Show($"Exportováno {auths.Count()} záznamů: {result}");
		}

		public void ImportPeople()
		{
			// URL, user and password must all be non-empty.
			if (string.IsNullOrEmpty(bakalarictx.APIURL) || string.IsNullOrEmpty(bakalarictx.APIUser) || string.IsNullOrEmpty(bakalarictx.APIPassword))
			{
				MessageBox.Show("Chybí přihlašovací údaje k systému Bakaláři");
				return;
			}
			IEnumerable<Person> people;
			ImportExportLib.Import.ImportLog log;
			try
			{
				using (var bctx = new BakalariContext(bakalarictx.APIURL, bakalarictx.APIUser, bakalarictx.APIPassword))
				{
					// The discarded team is passed only when DiscardPeople is set; otherwise null
					// is passed.
					people = bctx.LoadPeople(bakalarictx.PupilsTeam, bakalarictx.TeachersTeam, bakalarictx.KeyTechId, bakalarictx.FieldWithChip, bakalarictx.DiscardPeople ? bakalarictx.DiscardedTeam : null);
				}
			}
			catch (Exception ex)
			{
				ExceptionViewerPrompt.PromptUser(ex, ex.ToString(), "Import osob ze systému Bakaláři selhal");
				return;
			}

			if (!people.Any())
			{
				MessageBox.Show("Nebyly importovány žádné záznamy. To může být způsobeno, že filtru neodpovídají žádné záznamy a nebo chybou volání služby.", "Nebyly importovány žádné záznamy", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			// Only distinct, non-empty class names are offered. For example, pupils in 1.A, 1.A
			// and 2.B plus one without a class give the set {1.A, 2.B}.
			var persongroupMapVM = new CoursePersongroupMapVM(new HashSet<string>(people.Where(p => !string.IsNullOrEmpty(p.ClassName)).Select(p => p.ClassName)));
			bool? mapWinResult = new Window() { Content = new CoursePersongroupMap(), DataContext = persongroupMapVM, Width = 300, Height = 350 }.ShowDialog();
			// Any dialog result other than true, including closing the window, abandons the import
			// before anything is written.
			if (mapWinResult != true)
				return; //import cancelled
			// An accepted but invalid mapping throws, which ends the import before any IDs are
			// changed or any data is written.
			if (!persongroupMapVM.MappingValid)
				throw new InvalidOperationException("Persongroup mapping could not be unambiguously resolved");

			//append ID prefix
			foreach (var p in people)
				p.ID = p.PersonType + p.ID;

			// At this point each ID carries the person-type prefix. Chips are imported only when
			// DoImportKeys is set, and an unset ambiguous team or obligatory group passes a null
			// id. Missing courses are always handled with CreateNewStreams here, and previously
			// applied courses are kept.
			log = ImportExportLib.Import.ImportPeople(people, new ImportOptions() { ImportChip = bakalarictx.DoImportKeys }, ambiguousTeamId: bakalarictx.AmbiguousTeam?.teamid, obligatoryPersongroupId: bakalarictx.ObligatoryButEmptyPersonGroup?.persongroupid, strategyForMissingCourses: MissingCourseHandlingStrategy.CreateNewStreams, keepPreviouslyAppliedCourses: true);

			//inform about not importing chips
			foreach (var pplWithMalformedKeys in people.Where(i => !string.IsNullOrEmpty(i.PersonKeyCode) && i.Keys.Length == 0))
				log.AddMessage($"Člověk {pplWithMalformedKeys.FirstName} {pplWithMalformedKeys.LastName} ({pplWithMalformedKeys.ID}) má neplatné číslo karty {pplWithMalformedKeys.PersonKeyCode}, importován bez této karty");

			// Each person with a key code that produced no keys gets a log message first. The
			// detailed report opens only if the user answers Yes.
			if (MessageBox.Show(log.Summary + "\nPřejete si zobrazit detailní zprávu o importu?", "Import osob ze systému Bakaláři byl dokončen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				ReportViewDialog.Show(log.GenerateReport());
		}
	}

}
