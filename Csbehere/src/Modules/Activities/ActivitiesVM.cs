/*
 * Lists activities for a table view, loading them sorted by name through a short-lived database
 * context, and guards their deletion. DeleteCheck refuses any selection in which an activity is
 * still linked to a terminal button, naming those activities and buttons; otherwise it asks the
 * user to confirm. FillItems replaces Items wholesale on each call.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using System.Windows;
using Z.EntityFramework.Plus;
using Csbehere.Properties;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using Csbehere.Utils;
using SharpVectors.Renderers.Wpf;
using SharpVectors.Converters;
using DLog = System.Diagnostics.Debug;
using Csbehere.commoncs;
using System.Collections;
using System.Data.Entity;

namespace Csbehere.Modules.Activities
{
    public class ActivitiesVM : TableVMBase<activity, ActivityV, ActivityVM>
    {
        protected override string GenericTitle => null;

        public ActivitiesVM(System.Windows.Controls.DataGrid maingrid) : base(maingrid) { }

        protected override bool DeleteCheck(IEnumerable<activity> items)
        {
            // The ids are collected in memory so that Contains can be translated into an IN filter
            // over the link table.
            var activityids = items.Select(si => si.activityid).ToList();
            using (CsbehereDbContext c = new CsbehereDbContext())
            {
                var tbas = from tba in c.terminalbuttonactivities where activityids.Contains(tba.activityid) select tba;
                if (tbas.Any())
                {
                    // tbas is still a query, so Any and both Selects each run against the
                    // database. Distinct keeps an activity or button that is linked several times
                    // from being listed twice.
                    var activitiesInTbas = tbas.Select(tba => tba.activity).Distinct().ToList();
                    var tbuttonsWithActivities = tbas.Select(tba => tba.terminal_buttons).Distinct().ToList();
                    MessageBox.Show(
                        string.Format(Labels.AktivitaPouzitaUTlacitka,
                            string.Join(", ", activitiesInTbas.Select(a => a.name)),
                            string.Join(", ", tbuttonsWithActivities.Select(b => b.caption))), 
                        Labels.OdstraneniAktivity
                        , MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            // Reached only when no link exists. An empty selection still shows the prompt, with an
            // empty name list.
            return MessageBox.Show(
                string.Format(Labels.VazneOdstranitAktivitu, 
                string.Join(", ", items.Select(i => i.name)))
                , Labels.OdstraneniAktivity
                , MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        protected override void FillItems()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // Queued as a future query, so categories are loaded into the same context in the
                // same round trip as the activities query below.
                dbctx.activitycategories.Future();

                // The collection constructor enumerates the future inside the using block, which
                // runs both batched queries before the context is disposed.
                Items = new ObservableCollection<activity>(dbctx.activities.OrderBy(a => a.name).Future());
            }
        }
    }
}
