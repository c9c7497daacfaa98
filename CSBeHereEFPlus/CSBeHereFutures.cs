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
        /// The given person's saved check boxes of the given names, read together as a future.
        /// </summary>
        public static FuturePersonStructValues<bool> PreparePersonCheckboxes(this CsbehereDbContext ctx, int? personid, params string[] names)
        {
            var fut = ctx.personcheckboxes.Where(pc => pc.personid == personid && names.Contains(pc.checkboxname))
                .Select(pc => new { pc.checkboxname, pc.@checked }).Future();
            return new FuturePersonStructValues<bool>(() => fut.ToDictionary(pc => pc.checkboxname, pc => pc.@checked));
        }

        /// <summary>
        /// The given person's saved number of the given name, read as a future.
        /// </summary>
        public static FuturePersonStructValue<int> PreparePersonInt(this CsbehereDbContext ctx, int? personid, string name) =>
            new FuturePersonStructValue<int>(ctx.personints.Where(pi => pi.personid == personid && pi.intname == name).Select(pi => (int?)pi.intvalue).FutureValue());
    }
}
