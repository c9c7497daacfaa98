/*
 * Adds to the item view-model base a tab title that follows the edited item: every property change
 * on the item re-announces the title.
 */
using System;
using System.ComponentModel;
using Lantavex.Entity;
using JalnoTro;

namespace Csbehere.Modules
{
    public abstract class ItemVMBaseNew<T,F> : ItemVMPreBaseNew<T,F> where T : class, IKeyEquatable<T>,INotifyPropertyChanged, new() where F : IEntityFactory<T>,new()
    {
        protected ItemVMBaseNew(Func<CsbehereDbContext, (T item, bool isnew)> itemgetter) : base(itemgetter)
        {
            // CurrentItem is already set here, because the base constructor runs first.
            CurrentItem.PropertyChanged += CurrentItemPropertyChanged;
        }

        protected virtual void CurrentItemPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(TabTitle));
        }
    }
}
