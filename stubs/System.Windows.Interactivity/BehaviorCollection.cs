// Stand-in for System.Windows.Interactivity's BehaviorCollection: adding a behavior attaches it to the owner,
// removing it detaches it.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner) { _owner = owner; }

        protected override void InsertItem(int index, Behavior item)
        {
            // Adding the same behavior twice is not refused here, unlike the library, whose
            // collection throws on a duplicate.
            item.Attach(_owner);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            item.Attach(_owner);
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (var b in this) b.Detach();
            base.ClearItems();
        }
    }
}
