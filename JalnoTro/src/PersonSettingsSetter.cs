/*
 * Synchronizes a person's named settings set with arrays of checked ids for several kinds of
 * target entity. The constructor finds or creates the set once. Each Set method turns its ids into
 * a query and hands it to SetList, which removes link rows that are no longer selected and adds
 * rows for newly selected items. Changes are only staged on the context and are not saved here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalnoTro
{
    public class PersonSettingsSetter
    {
        private readonly CsbehereDbContext dbctx;
        /// <summary>
        /// The settings set that every Set method edits; it stays fixed for the lifetime of this
        /// object.
        /// </summary>
        private readonly personsettingsset psset;

        public PersonSettingsSetter(CsbehereDbContext adbctx, int personid, string listname)
        {
            dbctx = adbctx;
            // Checking Local first finds a set that was added but not yet saved, which a database
            // query would miss. SingleOrDefault throws if more than one entry matches.
            psset = dbctx.personsettingssets.Local.SingleOrDefault(pla => pla.personid == personid && pla.pssetname == listname);
            if (psset == null)
            {
                psset = dbctx.personsettingssets.SingleOrDefault(pla => pla.personid == personid && pla.pssetname == listname);
                if (psset == null)
                {
                    psset = new personsettingsset() { personid = personid, pssetname = listname };
                    dbctx.personsettingssets.Add(psset);
                }
            }
        }


        /// <summary>
        /// When addnull is true, a trailing null is appended so that link rows with no target count
        /// as selected. Appending makes the result an in-memory sequence.
        /// </summary>
        private IEnumerable<T> ConvertIdsToObjects<T>(System.Linq.Expressions.Expression<Func<T, bool>> itemscond, bool addnull) where T : class
        {
            var items = dbctx.Set<T>().Where(itemscond);
            if (addnull) return items.AsEnumerable().Concat(new T[] { null });
            return items;
        }

        private void SetList<T,C>(IEnumerable<T> items, 
            Func<personsettingsset, ICollection<C>> listgetter,
            Func<C,T> itemgetter,
            Action<C,T> itemsetter) where T: class where C: class, new()
        {
            var itemlist = listgetter(psset);
            // Items that already have a link row are removed from this set, so after the loop it
            // holds only items that still need a new row.
            var setdItems = new HashSet<T>(items);
            // Iterating over a copy lets the loop remove link rows without modifying the
            // collection being enumerated.
            foreach (var itemvar in itemlist.ToList())
            {
                // WE MUST NOT CALL MARK_FOR_DELETION on these assigments because if we did, the stubs (new ...) would be actually
                // management by the Dbcontext, which confuses the handling of items!

                if (!setdItems.Contains(itemgetter(itemvar)))
                {
                    dbctx.Set<C>().Remove(itemvar);
                }
                else
                    setdItems.Remove(itemgetter(itemvar));
            }
            // Example: existing links to A and B with a selection of B and C remove the A row,
            // keep the B row and add a new row for C.
            foreach (var item in setdItems)
            {
                var itemassett = new C();
                itemsetter(itemassett, item);
                itemlist.Add(itemassett);
            }
        }


        public void SetPersons(int?[] checkedPersonIds)
        {
            // A null in the array also selects links whose person is null.
            var perssets = ConvertIdsToObjects((person p) => checkedPersonIds.Any(cpi => cpi == p.personid), checkedPersonIds.Contains(null));
            // The lambdas tell SetList which collection to edit, how to read the target from a
            // link row, and how to set the target on a new row.
            SetList(perssets, a => a.personsettingspersons, a => a.person, (a, b) => a.person = b);
        }

        public void SetTeams(int?[] checkedTeamIds)
        {
            var ctis = ConvertIdsToObjects((team t) => checkedTeamIds.Any(cpi => cpi == t.teamid), 
                checkedTeamIds.Contains(null));
            SetList(ctis, a => a.personsettingsteams, a => a.team, (a, b) => a.team = b);
        }

        public void SetPersongroups(int?[] checkedPersonGroupIds)
        {
            var pgis = ConvertIdsToObjects((persongroup pg) => checkedPersonGroupIds.Any(cpi => cpi == pg.persongroupid),
                checkedPersonGroupIds.Contains(null));
            SetList(pgis, a => a.personsettingspersongroups, a => a.persongroup, (a, b) => a.persongroup = b);
        }


        public void SetZones(int?[] checkedZoneIds)
        {
            var zsets = ConvertIdsToObjects((zone z) => checkedZoneIds.Any(cpi => cpi == z.zoneid), checkedZoneIds.Contains(null));
            SetList(zsets, a => a.personsettingszones, a => a.zone, (a, b) => a.zone = b);
        }

        public void SetAreas(int?[] checkedAreaIds)
        {
            var cas = ConvertIdsToObjects((area a) => checkedAreaIds.Any(cpi => cpi == a.areaid), checkedAreaIds.Contains(null));
            SetList(cas, a => a.personsettingsareas, a => a.area, (a, b) => a.area = b);
        }

        public void SetControllers(int?[] checkedControllerIds)
        {
            var cs = ConvertIdsToObjects((controller c) => checkedControllerIds.Any(cpi => cpi == c.controllerid), checkedControllerIds.Contains(null));
            SetList(cs, a => a.personsettingscontrollers, c => c.controller, (a, c) => a.controller = c);
        }
        public void SetAuthentDevices(int?[] checkedAuthentDeviceIds)
        {
            var ads = ConvertIdsToObjects((authentdevice ad) => checkedAuthentDeviceIds.Any(cadi => cadi == ad.authentdeviceid), checkedAuthentDeviceIds.Contains(null));
            SetList(ads, a => a.personsettingsauthentdevices, ad => ad.authentdevice, (a, ad) => a.authentdevice= ad);
        }
        public void SetTerminals(int?[] checkedTerminalIds)
        {
            var ts = ConvertIdsToObjects((terminal t) => checkedTerminalIds.Any(cti => cti == t.terminalid), checkedTerminalIds.Contains(null));
            SetList(ts, a => a.personsettingsterminals, t => t.terminal, (a, t) => a.terminal = t);
        }



    }
}
