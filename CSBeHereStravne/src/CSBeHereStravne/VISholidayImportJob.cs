/*
 * Downloads two XML feeds for Czech or Slovak holidays and loads them into the database inside one
 * transaction. The first feed lists the holidays. The second links holiday ids to districts.
 * Entries with an empty type become single-day external holidays. Typed entries are mapped to
 * free-block categories, either by type alone or by type plus district external id. Each set is
 * put in its externalholidays or externalfreedayblocks table, imported by a context method, then
 * cleared. The two job classes at the end run the CZ or SK variant.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalnoTro;
using MilaLio.Scheduling;
using Lantavex.Entity;
using System.Xml;
using System;
using Z.EntityFramework.Plus;
using System.Data.Entity;

namespace CSBeHereStravne
{
	public static class MIVEZOHolidayImport
	{
		public static string ImportCZ ()
		{
			return InternalImport (
				"http://www.visplzen.cz/stravne/svatky/Svatky_CZ.xml",
				"http://www.visplzen.cz/stravne/svatky/SvatkyOkresy_CZ.xml");
		}

		public static string ImportSK ()
		{
			return InternalImport (
				"http://www.visplzen.cz/stravne/svatky/Svatky_SK.xml",
				"http://www.visplzen.cz/stravne/svatky/SvatkyOkresy_SK.xml"
			);
		}

		private static string InternalImport (string svatkyurl, string svatkyokresyurl)
		{
			XElement svatkycr = XElement.Load (svatkyurl);
			XElement svatkyokresyc = XElement.Load (svatkyokresyurl);

			// Keeps only entries that end on or after 1 January of the current year, so one that
			// ended last December is dropped. Single throws if a child element is missing or
			// repeated, which aborts the import.
			var svatkyc = svatkycr.Elements ().Select (s => new {
				id = s.Elements ("ID").Single ().Value,
				datumod = XmlConvert.ToDateTime (s.Elements ("DatumOD").Single ().Value, XmlDateTimeSerializationMode.Local),
				datumdo = XmlConvert.ToDateTime (s.Elements ("DatumDO").Single ().Value, XmlDateTimeSerializationMode.Local),
				popis = s.Elements ("Popis").Single ().Value,
				typsvatku = s.Elements ("TypSvatku").Single ().Value				
			}).Where (s => s.datumdo >= new DateTime (DateTime.Today.Year, 1, 1)).ToList ();

			var svatkyokresyc2 = svatkyokresyc.Elements ().Select (s => new {
				id = s.Elements ("ID").Single ().Value,
				okres = s.Elements ("Okres").Single ().Value
			}).ToList ();

			using (var ctx = new CsbehereDbContext ()) {
				using (var trans = ctx.BeginTransaction ()) {
					// Cleared first so the table holds only this run's entries when the import
					// method runs.
					ctx.externalholidays.Delete ();
					// A holiday with an empty type must start and end on the same day. Otherwise
					// the exception stops the run before the commit, so none of this run's changes
					// are committed.
					ctx.externalholidays.AddRange (
						svatkyc.Where (s => s.typsvatku == "").Select (s => new externalholiday {
							id = s.id,
							dt = s.datumod == s.datumdo ? s.datumod : throw new InvalidOperationException ("Svátek " + s.popis + " netrvá jeden den"),
							name = s.popis
						})
					);

					// Saves the added rows before the import call so that call works on them.
					ctx.SaveChanges ();
					ctx.importexternalholidays ();
					ctx.externalholidays.Delete ();


					// Loads every district into the context so that each district mapping's
					// district reference is filled in when the join below reads its externalid.
					ctx.districts.Load ();
					// Union of two joins. The first maps by type alone. The second matches a
					// holiday to its district rows by id, then to district mappings by type and
					// district external id as text. Union drops equal tuples: a holiday mapped to
					// the same category in two districts yields one block.
					var fbl = svatkyc
						.Where (s => s.typsvatku != "")
						.Join (
							ctx.freedayimportmappings.ToList (),
							s => s.typsvatku,
							fdim => fdim.freedaytype,
							(s, fdim) => (s.id, fdim.freeblockcatid, s.datumod, s.datumdo, s.popis)
						).Union (
							svatkyc
							.Where (s => s.typsvatku != "")
							.Join (
								svatkyokresyc2,
								s => s.id,
								so => so.id,
								(s, so) => new { s, so }
							)
							.Join (
								ctx.freedayimportmappings_district.ToList (),
								i => (i.s.typsvatku, i.so.okres),
								fdim => (fdim.freedaytype, fdim.district.externalid.ToString ()),
								(i, fdim) => (i.s.id, fdim.freeblockcatid, i.s.datumod, i.s.datumdo, i.s.popis)
							)
						)
						;

					ctx.externalfreedayblocks.Delete ();

					ctx.externalfreedayblocks.AddRange (
						fbl
						.Select (
							i => new externalfreedayblock {
								id = i.Item1,
								freeblockcatid = i.Item2,
								fromdate = i.Item3,
								todate = i.Item4,
								name = i.Item5
							}
						)
					);

					ctx.SaveChanges ();
					ctx.importexternalfreedayblocks ();
					ctx.externalfreedayblocks.Delete ();

					// Commits only after both holidays and free blocks are imported, so a failure
					// in either leaves neither committed.
					trans.Commit ();
				}
			}
			return "Svátky a prázdniny naimportovány";
		}
	}

	public class MIVEZOHolidayImportJob : ATypedBase
	{
		public override (bool success, string message) DoJob ()
		{
			return (true, MIVEZOHolidayImport.ImportCZ ());
		}
	}

	public class MIVEZOHolidayImportJobSK : ATypedBase
	{
		public override (bool success, string message) DoJob ()
		{
			return (true, MIVEZOHolidayImport.ImportSK ());
		}
	}
}
