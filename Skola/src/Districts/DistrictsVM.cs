/*
 * Lists districts ordered by name through the ListingVMBase grid machinery. It also adds a button
 * that imports districts from an XML feed, matching them by external id, saving the changes and
 * reloading the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Modules;
using JalnoTro;

namespace Skola.Districts
{
	class DistrictsVM : ListingVMBase<district>
	{
		public DistrictsVM(System.Windows.Controls.DataGrid d) : base(d)
		{
			DoZobrazit();
		}

		/// <summary>
		/// Loads through a short-lived context that is disposed before the list is used.
		/// </summary>
		protected override List<district> spocti()
		{
			using(CsbehereDbContext mdb = new CsbehereDbContext())
			{
				return (from d in mdb.districts
						orderby d.name
						select d).ToList();
			}
		}

		void ImportDistricts()
		{
			System.Xml.Linq.XElement elm = System.Xml.Linq.XElement.Load("http://www.holiday-data.example/stravne/svatky/Okresy_CZ.xml");


			using (CsbehereDbContext mdb = new CsbehereDbContext())
			{
				// Existing districts grouped by external id. New districts are added to this map
				// too, so an id repeated in the feed is inserted only once.
				var banks = (
					from d in mdb.districts
					group d by d.externalid into g
					select g)
					.ToDictionary(g => g.Key, g => g.ToList());

				foreach (var e in elm.Elements())
				{
					// An unexpected element throws before SaveChanges, so nothing from this import
					// is stored.
					if (e.Name != "Okres")
						throw new Exception(string.Format("expected 'Okres', got {0}", e.Name));

					district d = new district();
					d.name = e.Elements("Popis").Single().Value;
					d.externalid = e.Elements("Okres").Single().Value;

					List<district> fd;
					if (banks.TryGetValue(d.externalid, out fd))
					{
						// A name is updated only when exactly one district has that id; database
						// duplicates are left as they are.
						if (fd.Count == 1 && fd.Single().name != d.name)
						{
							fd.Single().name = d.name;
						}
					}
					else
					{
						banks.Add(d.externalid, new List<district> { d });
						mdb.districts.Add(d);
					}
				}

				mdb.SaveChanges();
			}

			// Reloads the grid so that inserted and renamed districts appear.
			DoZobrazit();
		}

		public override IEnumerable<ButtonData> ContextButtons => base.ContextButtons.Concat(new ButtonData[] {
			new ButtonData { Command = new RelayCommand(ImportDistricts), Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("_195_cloud_downloadDrawingGroup"), Label = "Import okresů" },
		});
	}
}
