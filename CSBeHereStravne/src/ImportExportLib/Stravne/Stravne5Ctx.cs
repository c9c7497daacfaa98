/*
 * Settings holder for the Stravne5 import. Each property reads and writes straight through the
 * context's global string, team or int indexers under a "Stravne5." key, with nothing cached.
 * Setters raise a change notification after writing. Chip import formats are kept as nullable ints
 * and cast to the enum; a missing value stays null. There are three plain slots and three "_D"
 * slots.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;

namespace ImportExportLib.Stravne
{
	public class Stravne5Ctx : VMBase
	{
		public CsbehereDbContext dbctx
		{
			get;
		}

		/// <summary>
		/// The context comes from the caller, which creates and disposes it;
		/// Stravne5ImportPeopleJobImp disposes its context once the import returns.
		/// </summary>
		public Stravne5Ctx (CsbehereDbContext adbctx)
		{
			this.dbctx = adbctx;
		}

		public string DBFFile
		{
			get { return this.dbctx.globalstring["Stravne5.DBFFile"]; }
			set { this.dbctx.globalstring["Stravne5.DBFFile"] = value; RaisePropertyChanged (); }
		}

		public team DefaultTeam
		{
			get { return this.dbctx.globalteam["Stravne5.DefaultTeam"]; }
			set { this.dbctx.globalteam["Stravne5.DefaultTeam"] = value; RaisePropertyChanged (); }
		}

		public team DiscardedTeam
		{
			get { return this.dbctx.globalteam["Stravne5.DiscardedTeam"]; }
			set { this.dbctx.globalteam["Stravne5.DiscardedTeam"] = value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat1
		{
			// Casting a nullable int to the nullable enum accepts any stored integer, even one
			// with no matching enum member.
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat1"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat1"] = (int?)value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat2
		{
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat2"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat2"] = (int?)value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat3
		{
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat3"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat3"] = (int?)value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat1_D
		{
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat1_D"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat1_D"] = (int?)value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat2_D
		{
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat2_D"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat2_D"] = (int?)value; RaisePropertyChanged (); }
		}

		public ChipImportFormat? ChipImportFormat3_D
		{
			get { return (ChipImportFormat?)this.dbctx.globalint["Stravne5.ChipImportFormat3_D"]; }
			set { this.dbctx.globalint["Stravne5.ChipImportFormat3_D"] = (int?)value; RaisePropertyChanged (); }
		}
	}
}
