/*
 * Shows every area with its zone in a table and guards deletion of the selected areas. FillItems
 * loads the areas ordered by name within a short-lived context. Include loads each zone before
 * that context is disposed. DeleteWarning checks, in order, terminal buttons, authentication
 * devices and recorded authentications that point at any selected area. The first check that finds
 * one shows a message and refuses the delete. Otherwise the user confirms with a Yes/No prompt
 * listing the area names.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.Entity;
using JalnoTro;
using System.Windows.Controls;
using System.Windows;
using Csbehere.Utils;

namespace Csbehere.Modules.Areas
{
    public class AreasVM : TableVMBaseNew<area, SimpleEntityFactory<area>, AreaV, AreaVM, CanDeleteResult>
    {
        public AreasVM(DataGrid maingrid) : base(maingrid) { }

        protected override void FillItems()
        {
            using(var dbctx = new CsbehereDbContext())
            {
                Items = new ObservableCollection<area>(dbctx.areas.Include(a => a.zone).OrderBy(a => a.name));
            }
        }

        protected override string GenericTitle => Properties.Labels.Oblasti;

        protected override CanDeleteResult DeleteWarning()
        {
            var areaids = SelectedItemsTyped.Select(sit => sit.areaid).ToArray();

            using(var dbctx = new CsbehereDbContext())
            {
                // Only the first matching button's caption is shown, even when several reference
                // the selected areas.
                var tbs = dbctx.terminal_buttons.Where(tb => tb.areaid.HasValue && areaids.Contains(tb.areaid.Value)).ToList();
                if(tbs.Any())
                {
                    MessageBox.Show(string.Format(Properties.Labels.OblastNelzeSmazat_Terminal, tbs.First().caption));
                    return new CanDeleteResult(false);
                }

                var ads = dbctx.authentdevices.Where(ad => ad.toareaid.HasValue && areaids.Contains(ad.toareaid.Value)).ToList();
                if(ads.Any())
                {
                    MessageBox.Show(string.Format(Properties.Labels.OblastNelzeSmazat_AuthDevice, ads.First().name));
                    return new CanDeleteResult(false);
                }

                // Authentications are counted rather than loaded, since only the number goes into
                // the message.
                var pruchody = dbctx.authentications.Count(au => au.toareaid.HasValue && areaids.Contains(au.toareaid.Value));
                if(pruchody > 0)
                {
                    MessageBox.Show(string.Format(Properties.Labels.OblastNelzeSmazat_Pruchody, pruchody));
                    return new CanDeleteResult(false);
                }
            }
            // Deletion goes ahead only if the user answers Yes. Closing the prompt any other way
            // counts as No.
            return new CanDeleteResult(MessageBox.Show(string.Format(Properties.Labels.OpravduOdstranitOblast_0,
                               string.Join(", ", SelectedItemsTyped.Select(i => i.name))),
                               Properties.Labels.OdstraneniOblasti,
                               MessageBoxButton.YesNo,
                               MessageBoxImage.Exclamation) == MessageBoxResult.Yes);
        }
    }
}
