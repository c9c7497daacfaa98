using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ImportExportLib
{
    public class PresenceExport
    {
        public static IEnumerable<IAuthentication> QueryAuthentications(CsbehereDbContext ctx, DateTime? from, DateTime? to)
        {
            // Only records tied to a person and not yet carried by an export are picked, so a
            // record drops out of later runs once its export id is set.
            IQueryable<effauthentication> auths = ctx.effauthentications.Where(au => au.personid != null && au.authenticationexportid == null);
            if (from.HasValue)
                auths = auths.Where(au => au.requesttime >= from);
            if (to.HasValue)
                auths = auths.Where(au => au.requesttime < to);
            // People without a payroll number are skipped, because the export identifies a person
            // by that number.
            var aap = (from a in auths join p in ctx.persons on a.personid equals p.personid where !String.IsNullOrEmpty(p.mainexternalnr) select new { a, p }).ToList();
            // Devices with no controller get the fixed software-access label; a device id missing
            // from the table makes the indexer below throw.
            var nameDict = (from kv in 
                                (from ad in ctx.authentdevices join cc in ctx.controllers on ad.controllerid equals cc.controllerid into gj
                                 from z in gj.DefaultIfEmpty()
                                 select new { authentdeviceid = ad.authentdeviceid, name = z!= null ? z.name : "Softwarový přístup" })
                            select kv).ToDictionary(kv=> (int?)kv.authentdeviceid, kv => kv.name);
            var tmp = aap.Select(a => new AuthDTO()
            {
                AuthenticationID = a.a.authenticationid,
                GatewayID = a.a.authentdeviceid.HasValue ? nameDict[a.a.authentdeviceid] : "Softwarový přístup",
                PersonID = a.p.mainexternalnr,
                Time = a.a.requesttime,
                IsEntry = a.a.toareaid.HasValue,
                AuthentDeviceID = a.a.authentdeviceid
            }).ToList();
            return tmp;
        }
    }
}
