/*
 * Settings holder for the Skola import, reading and writing global values in the context under
 * "Skola." keys.
 */
using System;
using JalnoTro;
using Lantavex.Entity;
using Lantavex.Base;

namespace ImportExportLib.Stravne
{
	public class StravneCtx : VMBase
	{
		public CsbehereDbContext dbctx
		{
			get;
		}

		public StravneCtx (CsbehereDbContext adbctx)
		{
			this.dbctx = adbctx;
		}

		public string DBFFile
		{
			get { return this.dbctx.globalstring ["Skola.DBFFile"]; }
			set { this.dbctx.globalstring ["Skola.DBFFile"] = value; RaisePropertyChanged (); }
		}

		public team DefaultTeam
		{
			get { return this.dbctx.globalteam ["Skola.Default"]; }
			set { this.dbctx.globalteam ["Skola.Default"] = value; RaisePropertyChanged (); }
		}

		public ChipImportFormat KeyTechId
		{
			// An unset value reads as Format3. The setter always stores a value, so once set the
			// default no longer applies.
			get { return ((ChipImportFormat?)this.dbctx.globalint ["Skola.KeyTechId"] ?? ChipImportFormat.Format3); }
			set { this.dbctx.globalint ["Skola.KeyTechId"] = (int)value; RaisePropertyChanged (); }
		}

		public Boolean DoImportKeys
		{
			// An unset value reads as true, so keys are imported unless turned off.
			get { return this.dbctx.globalbit ["Skola.DoImportKeys"] ?? true; }
			set { this.dbctx.globalbit ["Skola.DoImportKeys"] = value; RaisePropertyChanged (); }
		}
	}
}
