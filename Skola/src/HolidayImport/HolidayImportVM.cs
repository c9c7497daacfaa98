/*
 * Edits holiday-import mappings held in the inherited database context and starts Czech or Slovak
 * holiday imports. The constructor loads the mapping, category and district tables so that
 * validation can inspect their local copies. Validate rejects mappings that lack a category or a
 * district. Each import button first checks that a holiday activity is set and that no unsaved
 * changes remain, then shows the message returned by the import call.
 */
using JalnoTro;
using CSBeHereStravne;
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;

namespace Skola.HolidayImport
{
	class HolidayImportVM : DBBasedVM
	{
		public override string TabTitle { get { return "Import svátků/prázdnin"; } }

		public HolidayImportVM()
		{
			// Load fills each set's Local collection, which Validate later checks along with rows
			// the user added.
			dbctx.freedayimportmappings.Load();
			dbctx.freedayimportmappings_district.Load();
			dbctx.freeblockcats.Load();
			dbctx.districts.OrderBy(d => d.name).Load();
		}

		#region ContextButtons

		protected override void CreateContextButtons(List<ButtonData> list)
		{
			base.CreateContextButtons(list);
			list.AddRange(new ButtonData[] {
				new ButtonData { Command = new RelayCommand(ImportHolidaysCZ), Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("_195_cloud_downloadDrawingGroup"), Label = "Import CZ" },
				new ButtonData { Command = new RelayCommand(ImportHolidaysSK), Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("_195_cloud_downloadDrawingGroup"), Label = "Import SK" },
			});
		}
		#endregion ContextButtons

		#region data
		csbehereglobal _csbehereglobal;

		/// <summary>
		/// Reads the single globals row on first access and caches it for the lifetime of this view
		/// model; Single throws unless exactly one row exists.
		/// </summary>
		public csbehereglobal csbehereglobal
		{
			get
			{
				if (_csbehereglobal == null)
				{
					_csbehereglobal = dbctx.csbehereglobals.Single();
				}
				return _csbehereglobal;
			}
		}



		/// <summary>
		/// Activities flagged as holidays plus the one configured as the import activity, so the
		/// current choice stays listed even when it is not flagged; the query runs again on each
		/// read.
		/// </summary>
		public IEnumerable<activity> HolidayActivities =>
			dbctx.activities.Where(a => a.holidays1 || a.activityid == csbehereglobal.holidayimportactivityid).OrderBy(a=>a.name).ToList();
			#endregion data

		#region validations

		/// <summary>
		/// Runs the base checks first; the first failing check shows its message and stops
		/// validation.
		/// </summary>
		protected override bool Validate()
		{
			if (!base.Validate()) return false;

			if (dbctx.freedayimportmappings.Local.Any(fdim => fdim.freeblockcat == null))
			{
				MessageBox.Show("Není zadána kategorie prázdnin!");
				return false;
				
			}

			if (dbctx.freedayimportmappings_district.Local.Any(fdim => fdim.freeblockcat == null))
			{
				MessageBox.Show("Není zadána kategorie prázdnin!");
				return false;

			}

			if (dbctx.freedayimportmappings_district.Local.Any(fdim => fdim.district == null))
			{
				MessageBox.Show("Není zadán okres!");
				return false;

			}

			return true;
		}

		#endregion validations

		#region commands
		bool CheckForImport()
		{
			if (csbehereglobal.activity == null)
			{
				MessageBox.Show("Není nastavena \"Aktivita pro svátky!\"");
				return false;
			}

			if (dbctx.ChangeTracker.HasChanges())
			{
				MessageBox.Show("Nejdřív uložte změny nastavení!");
				return false;
			}
			return true;
		}

		void ImportHolidaysCZ()
		{
			if (!CheckForImport()) return;

			// The text returned by the import is shown to the user unchanged.
			System.Windows.MessageBox.Show(MIVEZOHolidayImport.ImportCZ());
		}

		void ImportHolidaysSK()
		{
			if (!CheckForImport()) return;
			System.Windows.MessageBox.Show(MIVEZOHolidayImport.ImportSK());
		}
		#endregion commands
	}
}
