/*
 * Applies one batch of edits to a set of persons: a duty built from a template, a team, a person
 * group, and adding or removing one role. The constructor loads the pick lists from a short-lived
 * context and hooks RequerySuggested, so the validation properties are raised again whenever WPF
 * requeries commands. WriteChanges reloads the persons by id in a fresh context inside a
 * transaction and applies each enabled edit. It then saves and commits once and shows one message
 * naming the persons for whom an edit was not applied. TestInput yields a message for each missing
 * choice and backs IsInputOK and InputErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
using System.Security;
using System.Windows.Media.Animation;
using System.Windows.Shell;

using Lantavex.Base;

using CSBeHereEFPlus;
using JalnoTro;

using Csbehere.Properties;


using MilaLio;

namespace Csbehere.Modules.Persons
{
    public class MassChangeVM : VMBase
    {
        /// <summary>
        /// Only the personid values are read from these objects; WriteChanges edits copies loaded
        /// in its own context.
        /// </summary>
        IEnumerable<person> persons;

        public MassChangeVM( IEnumerable< person > apersons )
        {
            persons = apersons;
            // Each list is materialized with ToList, so it stays usable after this context is
            // disposed.
            using( var ctx = new CsbehereDbContext() )
            {
                dutytemplates = ctx.persondutytemplates.OrderBy( pdt => pdt.name ).ToList();
                allteams = ctx.teams.OrderBy( t => t.name ).ToList();
                allpersongroups = ctx.persongroups.OrderBy( pg => pg.name ).ToList();
                allroles = ctx.roles.OrderBy( r => r.name ).ToList();
            }
            // The settable properties are plain auto-properties that raise no change notification,
            // so this hook is what refreshes IsInputOK and InputErrorMessage in the bindings.
            CommandManager.RequerySuggested += CommandManager_RequerySuggested;
        }

        void CommandManager_RequerySuggested( object sender, EventArgs e )
        {
            RaisePropertyChanged( nameof( IsInputOK ) );
            RaisePropertyChanged( nameof( InputErrorMessage ) );
        }


        public bool writedutytemplate { get; set; }

        public IEnumerable<persondutytemplate> dutytemplates { get; }

        public persondutytemplate selecteddutytemplate { get; set; }

        /// <summary>
        /// WriteDuty compares the end dates of existing duties against this date.
        /// </summary>
        public DateTime dutytemplatefromdate { get; set; } = DateTime.Today;

        /// <summary>
        /// A null end date gives the new duty no end date.
        /// </summary>
        public DateTime? dutytemplatetodate { get; set; }


        public bool writeteam { get; set; }

        public IEnumerable<team> allteams { get; }

        public team selectedteam { get; set; }


        public bool writepersongroup { get; set; }

        public IEnumerable<persongroup> allpersongroups { get; }

        public persongroup selectedpersongroup { get; set; }


        public bool addrole { get; set; }

        public IEnumerable<role> allroles { get; }

        public role roletoadd { get; set; }

        public bool removerole { get; set; }

        public role roletoremove { get; set; }

        public void WriteChanges()
        {
            var toadd = new List<person>();
            var toaddfailed = new List<person>();
            var toremovefailed = new List<person>();

            using( var ctx = new CsbehereDbContext() )
            using( var ts = ctx.BeginTransaction() )
            {
                // The ids are copied into a list so the Contains filter below runs against plain
                // values rather than the caller's objects.
                var pids = persons.Select( p => p.personid ).ToList();

                foreach( var pers in ctx.persons.Where( p => pids.Contains(p.personid) ) )
                {
                    if( writedutytemplate )
                    {
                        // Despite its name, toadd collects the persons whose duty was not written
                        // because WriteDuty refused.
                        if(!WriteDuty( ctx, pers ) ) toadd.Add( pers );
                    }
                    // This relies on TestInput having required selectedteam when writeteam is set.
                    if( writeteam && pers.teamid != selectedteam.teamid )
                    {
                        pers.teamid = selectedteam.teamid;
                    }
                    // The group is optional: a null selection clears the person's group.
                    if( writepersongroup && pers.persongroupid != selectedpersongroup?.persongroupid )
                    {
                        pers.persongroupid = selectedpersongroup?.persongroupid;
                    }

                    if( addrole )
                    {
                        // A person who already has the role, per person_allroles, is listed as a
                        // failure instead.
                        if( pers.person_allroles.Any( par => par.roleid == roletoadd.roleid ) )
                        {
                            toaddfailed.Add( pers );
                        }
                        else
                        {
                            // The role is looked up in this context so that the entity added is
                            // tracked here, not the instance loaded in the constructor.
                            pers.roles.Add( ctx.roles.Single( r => r.roleid == roletoadd.roleid ) );
                        }
                    }
                    if( removerole )
                    {
                        // Remove returns false when the person did not hold the role, and that
                        // person is listed in the message.
                        if( !pers.roles.Remove( ctx.roles.Single( r => r.roleid == roletoremove.roleid ) ))
                        {
                            toremovefailed.Add( pers );
                        }
                    }
                }

                // All edits are saved together, and Commit is reached only if SaveChanges did not
                // throw.
                ctx.SaveChanges();
                ts.Commit();
            }

            var msg = "";
            if( toadd.Any() )
            {
                msg += Labels.UvazekNebylZapsanNebotExistuje + Environment.NewLine +
                     string.Join( Environment.NewLine, toadd.Select( p => p.firstnamelastname ) );
            }
            if( toaddfailed.Any() )
            {
                msg += Labels.RoleNebylaZapsana + Environment.NewLine +
                     string.Join( Environment.NewLine, toaddfailed.Select( p => p.firstnamelastname ) );
            }
            if( toremovefailed.Any() )
            {
                msg += Labels.RoleNebylaOdebrana + Environment.NewLine +
                     string.Join( Environment.NewLine, toremovefailed.Select( p => p.firstnamelastname ) );
            }
            if( msg != "" ) MessageBox.Show( msg );
        }


        bool WriteDuty( CsbehereDbContext ctx, person pers )
        {
            // All is true for an empty collection, so a person with no duties always gets one. An
            // existing duty ending the day before the from-date allows the write, while one with
            // no end date or one ending on or after the from-date blocks it.
            if( pers.personduties.All( pd => pd.todate != null && pd.todate.Value < dutytemplatefromdate ) )
            {
                var templ = ctx.persondutytemplates.Single( pdt => pdt.persondutytemplateid ==
                        selecteddutytemplate.persondutytemplateid );

                var nd = new personduty
                {
                    persondutytemplate = templ,
                    name = templ.name.Length > 40 ? templ.name.Substring( 0, 40 ) : templ.name,
                    fromdate = dutytemplatefromdate,
                    todate = dutytemplatetodate,
                    weekhours = templ.weekhours,
                    dayhours = templ.dayhours,
                    reportingtype = templ.reportingtype,
                    fixedwage = templ.fixedwage,
                    hourlywage = templ.hourlywage
                };
                // The schedule starts on the same date as the duty and copies both schedule fields
                // from the template.
                var nsched = nd.AddNewSchedule( dutytemplatefromdate );
                nsched.weekschedule = templ.weekschedule;
                nsched.advancedschedule = templ.advancedschedule;

                pers.personduties.Add( nd );
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sequence is lazy and is evaluated again on each access to IsInputOK or
        /// InputErrorMessage. Missing roles for both add and remove yield the same message twice.
        /// </summary>
        IEnumerable<string> TestInput()
        {
            if( writedutytemplate && selecteddutytemplate == null )
            {
                yield return Labels.NeniVybranaSablona;
            }
            if( writeteam && selectedteam == null )
            {
                yield return Labels.NeniVybranyTym;
            }
            if( addrole && roletoadd == null)
            {
                yield return Labels.NeniVybranaRole;
            }
            if( removerole && roletoremove == null )
            {
                yield return Labels.NeniVybranaRole;
            }
            if( !writedutytemplate && !writeteam && !writepersongroup && !addrole && !removerole )
            {
                yield return Labels.NeniVybranaZadnaAkce;
            }
        }

        public bool IsInputOK => !TestInput().Any();

        public string InputErrorMessage => string.Join( Environment.NewLine, TestInput() );

    }
}
