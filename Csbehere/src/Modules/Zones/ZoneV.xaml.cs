using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Zones
{
    /// <summary>
    /// Interaction logic for ZoneV.xaml
    /// </summary>
    public partial class ZoneV : UserControlBase
    {
        public ZoneV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An area belongs to exactly one zone, so adding it here moves it out of its former zone.
        /// </summary>
        private void MoveHere_Click(object sender, RoutedEventArgs e)
        {
            var zone = ((ZoneVM)DataContext).CurrentItem;
            if (OtherAreas.SelectedItem is area a && !zone.areas.Contains(a))
                zone.areas.Add(a);
        }
    }
    public class ZoneVM : ItemVMBaseNew<zone, SimpleEntityFactory<zone>>
    {
        public ZoneVM(Func<CsbehereDbContext, (zone item, bool wasNew)> itemgetter) : base(itemgetter)
        {
            // Loads every area into this item's context so the editor can offer all of them, not
            // only those already assigned to the zone.
            dbctx.areas.Load();
        }
        /// <summary>
        /// The tab title reads the current item's name, so the item must be set before the title is
        /// asked for.
        /// </summary>
        public override string TabTitle => Properties.Labels.Zóna + ": " + CurrentItem.name;

        public ICollection<area> AllAreas => dbctx.areas.Local.OrderBy(a => a.name).ToList();
    }
}
