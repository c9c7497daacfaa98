/*
 * A table view model for relocation rules, plus the detail control type and small wrappers that
 * give a possibly-null activity or area a display name. FillItems loads all rules with their
 * activity and area, ordered by name. DeleteWarning asks for confirmation and lists the names of
 * the selected rules.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Properties;

namespace Csbehere.Modules.RelocationRules
{
    class RelocationRulesVM : TableVMBase<relocationrule, RelocationRuleV, RelocationRuleVM>
    {
        protected override string GenericTitle { get; } = "Předpisy změn oblastí/aktivit";

        public RelocationRulesVM(DataGrid maingrid) : base(maingrid)
        {
            
        }

        protected override void FillItems()
        {
            using (CsbehereDbContext c = new CsbehereDbContext())
            {
                // The activity and area are loaded by the same query, and the collection
                // constructor enumerates it before the context is disposed.
                Items = new ObservableCollection<relocationrule>(
                    c.relocationrules.Include(rr => rr.activity).Include(rr => rr.area).OrderBy(rr => rr.name));
            }
        }

        protected override bool DeleteWarning()
        {
            // Returns true only when the user answers Yes.
            return MessageBox.Show("Vážně si přejete odstranit předpis " + string.Join(", ", SelectedItemsTyped.Select(i => i.name)) + "?",
                "Odstranění předpisu", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

       
    }

    public partial class RelocationRuleV : UserControlBase
    {
        public RelocationRuleV()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Holds a reference that may be null. The parameterless constructor gives an explicit null
    /// item, so a null choice can still be an object with properties.
    /// </summary>
    class ProxyForNull<T> where T: class
    {
        readonly private T adj = null;
        public T Item
        {
            get
            {
                return adj;
            }
        }

        public ProxyForNull(T aitem)
        {
            adj = aitem;
        }

        public ProxyForNull()
        {
            adj = null;
        }
    }

    class ProxyForActivity: ProxyForNull<activity>
    {
        public ProxyForActivity(activity a): base(a)
        {

        }

        public ProxyForActivity()
        {
            
        }

        public string name
        {
            get
            {
                // Falls back to fixed placeholder text when no activity is wrapped.
                return Item?.name ?? ("<bez aktivity>");
            }
        }
    }

    class ProxyForArea : ProxyForNull<area>
    {
        public ProxyForArea(area a): base(a)
        {
        }

        public ProxyForArea()
        {
        }

        public string name
        {
           get
            {
                // Uses the same fallback as ProxyForActivity, with placeholder text for a missing
                // area.
                return Item?.name ?? ("<bez oblasti>");
            }
        }
    }

   
}
