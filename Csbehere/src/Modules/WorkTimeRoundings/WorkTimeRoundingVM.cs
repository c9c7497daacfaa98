/*
 * Pairs a view with a view model for editing one work time rounding record. The view model queries
 * the people and teams assigned to the rounding, plus the non-present activities to pick from. It
 * exposes a pause-creation switch over three related fields and manages the rounding's activity
 * transforms through a modal dialog. Save deletes tracked transforms no longer attached to any
 * rounding before calling the base save.
 */
using JalnoTro;
using Lantavex.UI.Desktop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using Lantavex.UI.Generic;

namespace Csbehere.Modules.WorkTimeRoundings
{
    /// <summary>
    /// Interaction logic for WorkTimeRoundingV.xaml
    /// </summary>
    public partial class WorkTimeRoundingV : Lantavex.UI.Desktop.UserControlBase
    {
        public WorkTimeRoundingV()
        {
            this.InitializeComponent();
        }
    }

    public class WorkTimeRoundingVM : ItemVMBase<worktimerounding>
    {
        public IEnumerable<person> RoundingPeople
        {
            get
            {
                // Each get runs a new query against dbctx and materializes it, so the results
                // reflect the database rather than unsaved edits.
                return dbctx.persons.Where(p => p.worktimeroundingid == this.CurrentItem.worktimeroundingid).ToList();
            }
        }

        public IEnumerable<team> RoundingTeams
        {
            get
            {
                return dbctx.teams.Where(p => p.worktimeroundingid == this.CurrentItem.worktimeroundingid).ToList();
            }
        }

        public IEnumerable<activity> NonWorkActivities
        {
            get
            {
                return dbctx.activities.Where(a => a.presencemode != PresenceMode.Present).ToList();
            }
        }

        public override string TabTitle { get
            {
                return "Zaokrouhlení: " + CurrentItem.name;
            }
        }

        public bool CreatePauseActive
        {
            get
            {
                // The getter is false when all three pause fields are unset and true when both
                // times are set. Any other mix, such as only an activity or only one time, throws.
                if (!(CurrentItem.createpause_after.HasValue || CurrentItem.createpause_length.HasValue || CurrentItem.activity != null))
                    return false;
                if (CurrentItem.createpause_after.HasValue && CurrentItem.createpause_length.HasValue)
                    return true;
                throw new Exception("createpausae invalid combination!");
            }
            set
            {
                if (!value)
                {
                    // Turning the switch off clears all three fields. The explicit change notice
                    // for activity lets a bound activity selector show the cleared value.
                    CurrentItem.createpause_after = null;
                    CurrentItem.createpause_length = null;
                    CurrentItem.activity = null;
                    CurrentItem.RaisePropertyChanged("activity");
                }
                else
                {
                    // Turning it on fills in defaults of 6 h after and 30 min length only when the
                    // after time is empty, so existing values are kept.
                    if (!CurrentItem.createpause_after.HasValue)
                    {
                        CurrentItem.createpause_after = new TimeSpan(6, 0, 0);
                        CurrentItem.createpause_length = new TimeSpan(0, 30, 0);
                    }

                }
            }
        }

        void _addxform()
        {
            //bezparametrické nové xform
            var edx = new EditActXFormV();
            var ax = new activityxform();
            edx.DataContext = new EditActXFormVM(this.dbctx.activities, this.dbctx.weekschedules) { ax = ax };
            if (edx.ShowDialog() == true)
            {
                CurrentItem.activityxforms.Add(ax);
            }
        }

        void _editxform(activityxform ax)
        {
            var edx = new EditActXFormV();
            // The dialog edits a copy, so a cancelled dialog leaves the original transform
            // unchanged; fields are copied back only when it returns true.
            var nax = new activityxform() // parent bude vysledek
            {
                fromactivity = ax.fromactivity,
                condition = ax.condition,
                weekschedule = ax.weekschedule,
                toactivity = ax.toactivity
            };      
            edx.DataContext = new EditActXFormVM(this.dbctx.activities, this.dbctx.weekschedules) { ax = nax};
            if (edx.ShowDialog() == true)
            {
                ax.fromactivity = nax.fromactivity;
                ax.condition = nax.condition;
                ax.weekschedule = nax.weekschedule;
                ax.toactivity = nax.toactivity;
            }
        }

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public RelayCommand AddXForm => new RelayCommand(_addxform);
        public RelayCommand<activityxform> EditXForm => new RelayCommand<activityxform>(_editxform);
        public RelayCommand<activityxform> DeleteXForm => new RelayCommand<activityxform>((ax) => 
        {
            CurrentItem.activityxforms.Remove(ax);
        });

        protected override bool Save()
        {
            // Transforms removed via DeleteXForm can remain tracked with no rounding. Removing
            // them from the set makes the save delete them.
            foreach (var c in dbctx.ChangeTracker.Entries<activityxform>())
                if (c.Entity.worktimerounding == null)
                    dbctx.activityxforms.Remove(c.Entity);
            return base.Save();
        }
    }
}
