using System.Linq;
using JalnoTro;
using Z.EntityFramework.Plus;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// Queries of a person's saved settings lists (personsettingssets by name), to be run at once
    /// or batched as futures.
    /// </summary>
    public static class CSBeHereFutures
    {
        /// <summary>
        /// Ids of the persons in the named settings list of the given person.
        /// </summary>
        public static IQueryable<int?> PersonSettingsPersonIdList(this CsbehereDbContext ctx, int personid, string settingsname)
        {
            return ctx.personsettingspersons
                .Where(psp => psp.personsettingsset.personid == personid && psp.personsettingsset.pssetname == settingsname)
                .Select(psp => psp.personid);
        }

        /// <summary>
        /// Items of the named settings list of the given person (a null item stands for "none").
        /// </summary>
        public static IQueryable<persongroup> PersonSettingsPersonGroupList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingspersongroups.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.persongroup);
        public static IQueryable<person> PersonSettingsPersonList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingspersons.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.person);
        public static IQueryable<team> PersonSettingsTeamList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingsteams.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.team);
        public static IQueryable<zone> PersonSettingsZoneList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingszones.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.zone);
        public static IQueryable<area> PersonSettingsAreaList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingsareas.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.area);
        public static IQueryable<controller> PersonSettingsControllerList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingscontrollers.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.controller);
        public static IQueryable<authentdevice> PersonSettingsAuthentDeviceList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingsauthentdevices.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.authentdevice);
        public static IQueryable<terminal> PersonSettingsTerminalList(this CsbehereDbContext ctx, int? personid, string settingsname) =>
            ctx.personsettingsterminals.Where(s => s.personsettingsset.personid == personid && s.personsettingsset.pssetname == settingsname).Select(s => s.terminal);

        /// <summary>
        /// The person's saved checkboxes of the given names, queued as a future.
        /// </summary>
        public static FuturePersonStructValues<bool> PreparePersonCheckboxes(this CsbehereDbContext ctx, int? personid, params string[] names)
        {
            var future = ctx.personcheckboxes.Where(c => c.personid == personid && names.Contains(c.checkboxname)).Future();
            return new FuturePersonStructValues<bool>(() => future.ToList().ToDictionary(c => c.checkboxname, c => c.@checked));
        }

        /// <summary>
        /// The person's saved number of the given name, queued as a future.
        /// </summary>
        public static FuturePersonStructValue<int> PreparePersonInt(this CsbehereDbContext ctx, int? personid, string name)
        {
            var future = ctx.personints.Where(i => i.personid == personid && i.intname == name).Future();
            return new FuturePersonStructValue<int>(new FuturePersonStructValues<int>(() => future.ToList().ToDictionary(i => i.intname, i => i.intvalue)), name);
        }
    }
}
