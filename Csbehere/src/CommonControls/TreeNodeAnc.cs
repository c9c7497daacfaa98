/*
 * Abstract base for tree nodes with a three-state check box. IsChecked reads a backing field and
 * sends real changes to the subclass's SetChecked. CheckChildren and FillParents are also left to
 * derived types. The setter raises no event itself; listeners are notified only when
 * NotifyIsCheckedChanged is called.
 */
using System.ComponentModel;

namespace Csbehere.CommonControls
{
    public abstract class TreeNodeAnc : INotifyPropertyChanged
    {
        internal bool? _ischecked = false;

        protected abstract void SetChecked(bool? value);

        internal abstract void CheckChildren();        
        internal abstract void FillParents();                

        internal TreeNode parent;
        public bool? IsChecked
        {
            get { return _ischecked; }
            set
            {
                // Assigning the current value does nothing; null is the indeterminate state.
                if (_ischecked != value)
                {
                    SetChecked(value);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyIsCheckedChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        }

        public bool IsExpanded { get; set; }

    }

}
