using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using JalnoTro;
using Lantavex.Base;

namespace MilaLio.Utils
{
    public static class DruzinaUtils
    {
        public static List<effauthentication> GetWentAwayChildren(CsbehereDbContext dbctx, int activityid)
        {
            var result = dbctx.effauthentications
                .Where(ea => ea.requesttime >= DateTime.Today && ea.personid != null) //Skip those, which didn't come today (And initial nulls too)
                .Select(e => new { ea = e, previouspass = dbctx.effauthentications.Where(ea2 => ea2.personid == e.personid && ea2.requesttime < e.requesttime).OrderByDescending(ea2 => ea2.requesttime).FirstOrDefault() }) //So we need some id for sorting them, some idea: https://stackoverflow.com/a/7051434
                .Where(i => i.previouspass.activityid == activityid).Select(i => i.ea) // Pick those who had Druzina as their last activity
                .Include(i => i.person.persongroup).OrderByDescending(i => i.requesttime)
                .ToList(); // Tohle je jeste aby to bylo dobre v tom poradi unikatnich, viz https://stackoverflow.com/questions/3812589/select-first-row-in-each-group-by-group
            return result;
        }
    }
}
