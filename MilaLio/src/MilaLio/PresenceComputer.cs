/*
 * Loads authentications, block presences, shifts, holidays, persons and reference data for a date
 * window, then turns each person's authentications into rounded presence intervals with their
 * pauses. The constructor registers every database query as a deferred future batch, so they run
 * together when the first result is materialized. It then builds the per-person presences through
 * a chain of PresenceUtils steps and keeps the results in readonly fields. GetNotAuthPersons reads
 * that state back through PresenceUtils.computecombinedpresence to find persons with presences
 * whose authorization is missing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using JalnoTro;
using Csbehere.Utils;
using MilaLio.Utils;
using MilaLio.Data;
using System.Data.Entity;
using Z.EntityFramework.Plus;

namespace MilaLio
{
    public class PresenceComputer
    {
        public readonly DateTime startdate;
        public readonly DateTime enddateplus1; //to calc pres at the very end of the last day
        /// <summary>
        /// Null means no person filter; otherwise authentications, block presences and persons are
        /// all limited to these ids.
        /// </summary>
        public readonly int[] personids;
                        

        /// <summary>
        /// Keyed by personid and filtered like the other queries, so later lookups by an
        /// authentication's or block presence's personid find the person.
        /// </summary>
        public Dictionary<int, person> persons;

        /// <summary>
        /// Holds one entry only for each person who has at least one authentication in the window;
        /// each rounded presence is paired with its pauses and generated pause-activity intervals,
        /// sorted by start.
        /// </summary>
        public readonly Dictionary<person, List<Tuple<roundedpresence, List<simplefromtoactivity>>>>
            presencesandpauses;

        public readonly List<blockpresence_etc> blockpresences;
        public readonly ILookup<person, blockpresence_etc> blockpresenceslook;

        public readonly Dictionary<int, area> areas;

        /// <summary>
        /// Per-person real shift durations, used to find the parts of fixed-schedule presences that
        /// fall outside shifts.
        /// </summary>
        public readonly ILookup<int, computepersonshifts_Result> personshifts;
        /// <summary>
        /// Whole days in the window; with startdate at midnight and enddateplus1 three days later
        /// this gives 3.
        /// </summary>
        public int daycount => (enddateplus1-startdate).Days;

        public PresenceComputer(CsbehereDbContext dbctx, DateTime startdate,
                                DateTime enddateplus1, int[] personids)
        {
            this.startdate = startdate;
            this.enddateplus1 = enddateplus1;
            this.personids = personids;

            var authsraw = dbctx.computeauthentications(startdate, enddateplus1);
            // The end is shifted back one day here, unlike the exclusive enddateplus1 passed for
            // authentications.
            var blockpr_sp_raw = dbctx.computeblockpresence(startdate, enddateplus1.AddDays(-1));

            //personid filters
            var persQ = dbctx.persons.AsQueryable();
            if (personids != null)
            {
                authsraw = authsraw.Where(a => personids.Contains(a.personid.Value));
                blockpr_sp_raw = blockpr_sp_raw.Where(bp2 => personids.Contains(bp2.personid));
                persQ = persQ.Where(a => personids.Contains(a.personid));
            }

            var personsQ = persQ.Include(p => p.personduties)
                .Future(); //persons, no personduty restriction, even not for activeperson!

            // Starts one day before startdate so that shifts begun on the previous day are still
            // available when activities are transformed.
            var shiftsQ = dbctx.computeshiftinstances(startdate.AddDays(-1), enddateplus1)
                                .OrderBy(s => s.weekscheduleid)
                                .ThenBy(s => s.mindatetimefrom)
                                .Future();

            var holidaysQ = dbctx.holidays
                                .Where(h => h.dt >= startdate && h.dt < enddateplus1)
                                .OrderBy(h => h.dt)
                                .Future();
                                             

            var activitiesQ = dbctx.activities.Future();
            var areasQ = dbctx.areas.Future();
            var teamsQ = dbctx.teams.Future();

            var wtrsQ = dbctx.worktimeroundings.Include(wtr => wtr.activityxforms).Future();
            var compactivedursQ = dbctx.computepersonshiftsreal(startdate, enddateplus1).Future();

            // The result ends up ordered by requesttime, with ties broken by dbwritetime; personid
            // and presauth of the created worktime correction are carried into the raw row.
            var authsQ = authsraw.OrderBy(a => a.personid).OrderBy(a => a.requesttime).ThenBy(a => a.dbwritetime)
               .Select(a => new authforpresence_raw
               {
                   authenticationid = a.authenticationid,
                   personid = a.personid.Value,

                   requesttime = a.requesttime,
                   toareaid = a.toareaid,
                   persondutyid = a.persondutyid,
                   activityid = a.activityid,
                   note = a.note,
                   createdwtc = a.createdwtc,
                   authtype = a.authtype,
                   authentdeviceid = a.authentdeviceid,
                   _presauth = a.createdwtc.presauth
               })
               .Future();

            // Left join: a block presence without a matching vacation is kept, with vac left
            // empty.
            var blockpr_sp_Q = blockpr_sp_raw
                  .GroupJoin(dbctx.vacations, 
                        bp => bp.vacationid,
                        vac => vac.vacationid,
                        (bp, vac2) => new { bp, vac2 })
                  .SelectMany(h => h.vac2.DefaultIfEmpty(),
                        (h,vac) => new { h.bp, vac, vac.presauth })
                  .Future();

            // The first enumeration of any future here executes the whole batch of queued queries
            // in one round trip.
            var activities = activitiesQ.ToDictionary(a => a.activityid);
            var shifts = shiftsQ.ToLookup(s => s.weekscheduleid);
            var holidays = holidaysQ.ToList();
            persons = personsQ.ToDictionary(p => p.personid);
            areas = areasQ.ToDictionary(a => a.areaid);
            personshifts = compactivedursQ.ToLookup(ps => ps.personid);
            
            // When an authentication names no duty, the person's duty covering the request time is
            // used via DefaultIfNotSingle; a duty ending on the request's date still counts
            // because todate is compared with requesttime.Date.
            presencesandpauses = authsQ.ToList().Select(a => new authforpresence
            {
                authenticationid = a.authenticationid,
                personid = a.personid,
                requesttime = a.requesttime,
                toareaid = a.toareaid,
                persondutyid = a.persondutyid ?? 
                                     persons[a.personid].personduties
                                    .Where(pd => pd.fromdate <= a.requesttime
                                        && (pd.todate == null || pd.todate >= a.requesttime.Date))
                                    .DefaultIfNotSingle()?.persondutyid,
                activity = a.activityid == null ? null : activities[a.activityid.Value],
                note = a.note,
                createdwtc = a.createdwtc,
                authtype = a.authtype,
                authentdeviceid = a.authentdeviceid

            })


                .ToLookup(au => au.personid)
               .Select(ar => new { ar, person = persons[ar.Key] })
               .Select(a => new { a.ar, a.person, wtr = a.person.effworktimerounding })
               .Select(a => new
                {
                   person = a.person,
                   presence = PresenceUtils.presencefromauthentications(a.ar)
                                            .xformactivities(a.wtr.activityxforms, shifts, holidays)
                                            .concatenateworkandnonworkblocks()
                                            .roundpresence(a.wtr)
                                            .Where(p => (p.from == null || p.from < enddateplus1) && (p.to == null || p.to > startdate))
                                            .Select(rp => new roundedpresenceandpauses(rp, rp.activity?.countonlyinfixedschedule ?? false ? rp.FindOutOfShifts(this.personshifts[a.person.personid])
                                                : new List<PositiveInterval>()))
                                            .Select(rpap => new Tuple<roundedpresenceandpauses, DateTime?, DateTime?, List<PositiveInterval>>
                                                                (rpap, rpap.rp.roundedfrom, rpap.rp.roundedto, rpap.pauses))
                                            .flatten(rpap => new { rpap, f = rpap.rp.roundedfrom, t = rpap.rp.roundedto, pm = rpap.rp.presencemode },
                                                (rpap, f, t) => new { rpap, f, t, pm = rpap.rp.presencemode },
                                                (rpap, i) => new { rpap, f = (DateTime?)i.From, t = (DateTime?)i.To, pm = PresenceMode.Empty })
                                            .GeneratePauses(i => i.pm == PresenceMode.Work && (i.t == null || i.f.Value <= i.t.Value)
                                                                ? new Interval(i.f.Value, i.t ?? DateTime.Now) : null,
                                            a.wtr.createpause_after, a.wtr.createpause_length)
                                            .GroupBy(i => i.Item.rpap)
                                            .Select(i => new Tuple<roundedpresence, List<simplefromtoactivity>>(i.Key.rp, 
                                                        i.Key.pauses.Select(p => new simplefromtoactivity(p.From, p.To, null))
                                                                .Concat(i.SelectMany(i2 => i2.Intervals)
                                                                                .Select(i3 => new simplefromtoactivity(i3.From, i3.To, a.wtr.activity)))
                                                                .OrderBy(sa => sa.From)
                                                                .ToList()))
                }).ToDictionary(i => i.person, i => i.presence.ToList());
            
            // The activities indexer throws if a block presence references an activity id absent
            // from the activities table.
            blockpresences = blockpr_sp_Q.Select(bp => 
                new blockpresence_etc { bp = bp.bp, vac = bp.vac, act = activities[bp.bp.activityid] }).ToList();
            // Keys are the person objects from persons, so they match the keys used in
            // presencesandpauses.
            blockpresenceslook = blockpresences.ToLookup(bp => this.persons[bp.bp.personid]);


        }

        /// <summary>
        /// Returns each person at most once whose combined presence has an entry with missing
        /// authorization, skipping entries whose duty has ReportingType.None; entries without a
        /// duty are always checked.
        /// </summary>
        public List<person> GetNotAuthPersons()
        {
            // Single throws if the entry's duty id is not among the person's loaded duties.
            return PresenceUtils.computecombinedpresence(this)
                                .ToList()
                                .Where(p => (!p.persondutyid.HasValue
                                            || this.persons[p.personid].personduties.Single(pd => pd.persondutyid == p.persondutyid.Value).reportingtype != ReportingType.None)
                                            && p.presence.Any(pr => pr.authorizationmissing))
                                .Select(p => p.personid)
                                .Distinct()
                                .Select(p => this.persons[p])
                                .ToList();
        }
    }

}
