/*
 * Base view model for tables whose rows are edited in a separate editor document. The editor's
 * view and view-model types are fixed by generic parameters. CreateVM builds a fresh
 * ItemEditViewModelClass through its parameterless constructor. FindOrCreateView hands its
 * callbacks to DocumentManager, typed by ItemEditViewClass.
 */
using Lantavex.UI.Desktop;
using Csbehere.Utils;
using System;

namespace Csbehere.Modules
{
    public abstract class TableVMBase<ItemClass, ItemEditViewClass, ItemEditViewModelClass>
       : TableVMBaseAnc_Comparable<ItemClass>
       where ItemClass : class, Lantavex.Entity.IKeyEquatable<ItemClass>, new()
        where ItemEditViewClass : Lantavex.UI.Desktop.UserControlBase, new()
        where ItemEditViewModelClass : IItemVM<ItemClass>, new()
    {
        protected TableVMBase() { }

        [Obsolete("use parameterless constructor and MainGridStyleNew")]
        protected TableVMBase(System.Windows.Controls.DataGrid maingrid) : base(maingrid) { }

        

        /// <summary>
        /// Always true here, because every subclass supplies an edit view type through the generic
        /// parameter.
        /// </summary>
        internal override bool HasItemEditor => true;

        protected override IItemVM<ItemClass> CreateVM()
        {
            return new ItemEditViewModelClass();
        }

        

        
        

        protected override void FindOrCreateView(Func<IItemVM<ItemClass>, bool> finder, Action<IItemVM<ItemClass>> foundinitializer, Func<IItemVM<ItemClass>> notfoundcreator)
        {
            // The three callbacks pass through unchanged. Only the document type and the
            // view-model interface are added by this class.
            DocumentManager.FindOrCreateDocument_EDC<ItemEditViewClass, IItemVM<ItemClass>>(finder, foundinitializer, notfoundcreator);
        }

        
    }
}
