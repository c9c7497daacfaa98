/*
 * Saves each logged-in person's DataGrid sort order, column positions and widths to the database
 * and restores them. The key is a text id built from the grid's chain of enclosing windows and
 * user controls in the logical tree. Saving runs through a context-menu command. Loading is armed
 * by setting the LoadSort attached property to true, which hooks the grid's Loaded event; the load
 * then clears that property, so it runs once. Sort descriptions are stored as comma-joined text,
 * and columns are matched back by sort member path and header.
 */
using Lantavex.UI.Generic;
using JalnoTro;
using MilaLio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.Utils
{
    class DataGridOrder
    {

        private static RelayCommand<ContextMenu> saveDataGridOrder;

        public static RelayCommand<ContextMenu> SaveDataGridOrder
        {
            get
            {
                // Created on first access and cached in the static field. The command parameter is
                // the ContextMenu, whose PlacementTarget must be the DataGrid or the cast fails.
                return saveDataGridOrder ?? (saveDataGridOrder = new RelayCommand<ContextMenu>(
                    (ContextMenu cm) => {
                        DataGridOrder.StoreDataGridOrder((DataGrid)cm.PlacementTarget);
                    }));
            }
        }

        /// <summary>
        /// Ascending becomes the bare property name, and descending appends " DESC", so Date
        /// descending encodes as "Date DESC". Any other direction value throws.
        /// </summary>
        private static string EncodeSortDescription(SortDescription sd)
        {
            switch (sd.Direction)
            {
                case ListSortDirection.Ascending:
                    return sd.PropertyName;
                case ListSortDirection.Descending:
                    return sd.PropertyName + " DESC";
                default:
                    throw new Exception("bad direction");
            }
        }

        private static SortDescription DecodeSortDescription(string sortdef)
        {
            if (sortdef.EndsWith(" DESC"))
            {
                // Drops the five characters of " DESC", so "Date DESC" decodes to Date,
                // descending. Any other text is taken as ascending.
                return new SortDescription(sortdef.Substring(0, sortdef.Length - 5), ListSortDirection.Descending);
            }
            else
            {
                return new SortDescription(sortdef, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Walks the logical tree upward from the grid and inserts each UserControl or Window at
        /// the front, so the list ends up outermost-first. The application's main window is left
        /// out, and the method throws when no such parent exists.
        /// </summary>
        private static List<ContentControl> GetDataGridParents(DataGrid dg)
        {
            var parents = new List<ContentControl>();

            DependencyObject obj = dg;
            while ((obj = LogicalTreeHelper.GetParent(obj)) != null)
            {
                UserControl uc = obj as UserControl;
                if (uc != null)
                {
                    parents.Insert(0, uc);
                }
                else
                {
                    Window wi = obj as Window;
                    if (wi != null)
                    {
                        if (wi != Application.Current.MainWindow)
                        {
                            parents.Insert(0, wi);
                        }
                    }
                }
            }

            if (!parents.Any())
            {
                throw new InvalidOperationException("DataGrid " + dg.Name + " has no usercontrol/window parent?!");
            }

            return parents;
        }

        private static string GetDataGridId(DataGrid dg)
        {
            var parents = GetDataGridParents(dg);

            // The outermost parent contributes only its type name. Deeper parents add their Name
            // and type, or just the type when unnamed. For example, window OrdersWindow holding
            // control detail of type DetailView with grid dgItems gives
            // "OrdersWindow.detail:DetailView.dgItems".
            string gridid = parents.First().GetType().Name;
            foreach (var p in parents.Skip(1))
            {
                gridid += "." + (p.Name == "" ? p.GetType().Name : p.Name + ":" + p.GetType().Name);
            }

            return gridid + "." + dg.Name;
        }

        /// <summary>
        /// Yields grids depth-first but does not descend into a grid once it is found, so grids
        /// nested inside another grid are not returned.
        /// </summary>
        private static IEnumerable<DataGrid> GetAllNestedDataGrids(DependencyObject obj)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(obj).Cast<object>())
            {
                DataGrid cdg = child as DataGrid;
                if (cdg != null)
                {
                    yield return cdg;
                    continue;
                }
                DependencyObject childdo = child as DependencyObject;
                if (childdo != null)
                {
                    foreach (var dg in GetAllNestedDataGrids(childdo))
                    {
                        yield return dg;
                    }
                }
            }
        }

        /// <summary>
        /// Pokuď lze, vrací id mřížky.  Jinak indikuje nemožnost ukládání.
        /// </summary>
        private static bool TryGetDataGridId(DataGrid dg, out string gridid)
        {
            string tempgridid = GetDataGridId(dg);
            gridid = tempgridid;
            var parents = GetDataGridParents(dg);

            var grids = GetAllNestedDataGrids(parents.First()).ToList();
            // This grid must still be in its outermost parent's subtree, or an exception is
            // thrown.
            if (!grids.Remove(dg))
            {
                throw new InvalidOperationException("datagrid " + tempgridid + " no more found?!");
            }

            // Returns false when any other grid under the same outermost parent produces the same
            // id, because both would read and write the same stored rows. gridid is still set in
            // that case.
            return grids.Select(d => GetDataGridId(d))
                .All(did => !did.Equals(tempgridid));
        }

        /// <summary>
        ///  Přepočti unikátní id mřížky: Skombinování id nadřazených každého připojeného UserControl + v pořadí, jak jsou jednotlivé připojeny + id své mřížky.
        ///  Go through all datagrid names, starting from the root userwindow - skipping MainWindow
        ///  For each userwindow found, take
        ///      "!Typename(userwindow)! + . + (usercontrol.Name == "" ? Typename(usercontrol) : usercontrol.Name + ":" + Typename(usercontrol))" 
        ///  and append
        ///      "+ . + datagrid.Name"
        /// </summary>
        public static void StoreDataGridOrder(DataGrid dg)
        {
            string gridid;
            if (!TryGetDataGridId(dg, out gridid))
            {
                MessageBox.Show("V současnosti nelze uložit řazení této mřížky.");
                return;
            }

            // Superuser change of order should not have impact
            if (!App.LoggedPersonId.HasValue)
            {
                MessageBox.Show("Superuživatel nedisponuje touto možností.");
                return;
            }

            // Joins the current sort descriptions, for example "Name,Date DESC"; a grid with no
            // sorting yields an empty string.
            string sortdef = string.Join(",", dg.Items.SortDescriptions.Select(sd => EncodeSortDescription(sd)));

            using (CsbehereDbContext dbc = new CsbehereDbContext())
            {
                // Keeps one sort row per person and grid id, creating it when missing.
                // SingleOrDefault throws if duplicates exist.
                persongridsort pgs = dbc.persongridsorts.SingleOrDefault(apgs => apgs.personid == App.LoggedPersonId && apgs.gridid == gridid);
                if (pgs == null)
                {
                    pgs = new persongridsort { personid = App.LoggedPersonId.Value, gridid = gridid};
                    dbc.persongridsorts.Add(pgs);
                }
                pgs.sortorderdef = sortdef;

                persongridoption pgo = dbc.persongridoptions.SingleOrDefault(o => o.personid == App.LoggedPersonId && o.gridid == gridid);
                if (pgo == null)
                {
                    pgo = new persongridoption { personid = App.LoggedPersonId.Value, gridid = gridid };
                    dbc.persongridoptions.Add(pgo);
                    
                }

                List<persongridwidth> widths = new List<persongridwidth>();
                foreach (DataGridColumn dgc in dg.Columns)
                {
                    // The column id is the sort member path and the header text joined by '|',
                    // which is how LoadDataGridOrder splits it. The width is ActualWidth truncated
                    // to an int.
                    widths.Add(new persongridwidth { persongridoptionid = pgo.persongridoptionid, columnid = dgc.SortMemberPath + "|" + dgc.Header?.ToString(), displayindex = dgc.DisplayIndex, width = (int)dgc.ActualWidth });
                }

                // The old width rows are cleared and saved first. Only then is the new list
                // attached and written in a second SaveChanges.
                pgo.persongridwidths.Clear();
                dbc.SaveChanges();

                pgo.persongridwidths = widths;
                dbc.SaveChanges();

            }

        }

        private static bool PropertyPathExists(Type type, string path)
        {
            if (path.Trim() == ".")
            {
                return true; // "PropertyPathExists" is supposed to detect whether it is possible to get value to sort by, whereas "." means that the item in the collection itself should be sorted.
            }
            // Each dot-separated segment must be a public property of the previous segment's type.
            // For "Customer.Name", the item type needs a Customer property whose type has Name. An
            // empty path has no segments and counts as existing.
            string[] ns = path.Split(new char[]{'.'}, StringSplitOptions.RemoveEmptyEntries);
            Type curtype = type;

            foreach (var n in ns)
            {
                var p = curtype.GetProperty(n);
                if (p == null)
                {
                    return false;
                }
                else
                {
                    curtype = p.PropertyType;
                }
            }

            return true;
        }

        /// <summary>
        /// Obnov pořadí a šířky sloupců mřížky z databáze.
        /// </summary>
        public static void LoadDataGridOrder(DataGrid dg)
        {
            // Valid only while LoadSort is armed. Resetting it to false detaches the Loaded
            // handler through the change callback, so later Loaded events do not reload.
            if (!GetLoadSort(dg))
            {
                throw new InvalidOperationException("Could not load grid sort");
            }
            SetLoadSort(dg, false);

            string gridid;
            if (!TryGetDataGridId(dg, out gridid))
            {
                // Grids with an ambiguous id are skipped silently here, unlike the message shown
                // on save.
                return;
            }

            string sortOrder;
            ICollection<persongridwidth> widths;

            using (CsbehereDbContext dbc = new CsbehereDbContext())
            {
                // Both lookups are queued as Z.EntityFramework.Plus future queries, so reading the
                // first Value runs them together. A missing row leaves the result null.
                var roMemberPathed = dbc.persongridsorts.DeferredSingleOrDefault(apgs => apgs.personid == App.LoggedPersonId && apgs.gridid == gridid)
                                            .FutureValue();

                var roWidthed = dbc.persongridoptions.Include(g => g.persongridwidths)
                                            .DeferredSingleOrDefault(o => o.personid == App.LoggedPersonId && o.gridid == gridid).FutureValue();

                sortOrder = roMemberPathed.Value?.sortorderdef;
                widths = roWidthed.Value?.persongridwidths;

            }
            if (!string.IsNullOrEmpty(sortOrder)) {

                var sos = sortOrder.Split(',').Select(so => DecodeSortDescription(so));

                // Existing sorting is cleared before validation. If any stored path no longer
                // exists on the item type, the grid is left unsorted rather than partially sorted.
                dg.Items.SortDescriptions.Clear();

                // Paths are checked against the current item's type. With no current item nothing
                // can be checked, so all stored descriptions are applied.
                Type itemtype = dg.Items.CurrentItem?.GetType();

                if (itemtype == null || sos.All(si => PropertyPathExists(itemtype, si.PropertyName)))
                {
                    sos.ForEach(dg.Items.SortDescriptions.Add);
                }

            }

            if (widths != null)
            {
                foreach (persongridwidth w in widths)
                {
                    // Splits at the first '|' only, so headers that contain '|' stay whole. An id
                    // without '|' gives a null header and matches on sort member path alone. More
                    // than one matching column makes SingleOrDefault throw.
                    var pair = w.columnid.Split(new char[] { '|' }, 2);
                    var expression = pair[0];
                    string header = pair.Length == 2 ? pair[1] : null;
                    DataGridColumn column = dg.Columns.SingleOrDefault(c => c.SortMemberPath == expression && (header == null || ((c.Header?.ToString() ?? "") == header)));
                    // A stored column that no longer matches is reported in a message box, and the
                    // loop moves on to the rest.
                    if (column == null)
                    {
                        MessageBox.Show(String.Format("Grid {0}: Je uloženo, že sloupec \"{1}\" má být zobrazen na pozici {2} široký {3}. Bohužel tento sloupec nebyl z nějakého důvodu nalezen.", gridid, w.columnid, w.displayindex, w.width));
                    } else
                    {
                        column.DisplayIndex = w.displayindex;
                        column.Width = w.width;
                    }
                }
            }

        }

        public static bool GetLoadSort(DependencyObject obj)
        {
            return (bool)obj.GetValue(LoadSortProperty);
        }

        public static void SetLoadSort(DependencyObject obj, bool value)
        {
            obj.SetValue(LoadSortProperty, value);
        }

        public static readonly DependencyProperty LoadSortProperty =
            DependencyProperty.RegisterAttached("LoadSort", typeof(bool), typeof(DataGridOrder),
                new UIPropertyMetadata(false, LoadSortChangedCallback));

        /// <summary>
        /// Ignored in the designer. Otherwise true subscribes CallLoad to the grid's Loaded event
        /// and false unsubscribes it. The sender is cast to DataGrid, so the property works only on
        /// grids.
        /// </summary>
        public static void LoadSortChangedCallback(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(((DependencyObject)sender)))
            {
                if ((bool)e.NewValue)
                {
                    ((DataGrid)sender).Loaded += CallLoad;
                }
                else
                {
                    ((DataGrid)sender).Loaded -= CallLoad;
                }
            }
        }

        public static void CallLoad(object sender, RoutedEventArgs e)
        {
            LoadDataGridOrder((DataGrid)sender);
        }
    }
}
