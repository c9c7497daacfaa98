/*
 * Commands that open a module's view and select an item in it. The typed commands can execute only
 * when the view's module is accessible, and the attribute-based one only for a non-null item whose
 * item shower exists and is accessible.
 */
using Lantavex.UI.Generic;
using System;
using System.Windows.Controls;
using Csbehere.Modules;

namespace Csbehere.Utils
{
    public class GoToCommandAnc<ItemClass,ViewClass,ViewModelClass> : RelayCommand<ItemClass> 
        where ViewClass:UserControl,new() where ViewModelClass:class
    {
        /// <summary>
        /// The selector receives the item and the found or created view model, and chooses how the
        /// item is shown.
        /// </summary>
        public GoToCommandAnc(Action<ItemClass, ViewModelClass> selector) : base(o => 
            GoToHelpers.OpenAndFind<ItemClass, ViewClass, ViewModelClass>(o,selector),_=> Modules.Modules.ModuleAccessible(typeof(ViewClass)))
        {
        }
    }
    public class GoToCommand<ItemClass,ViewClass,ViewModelClass> : RelayCommand<ItemClass> where ViewClass:UserControl,new() where ViewModelClass:class,ICanSelect<ItemClass>
    {
        /// <summary>
        /// Selection goes through the view model's SelectItem, which the ICanSelect constraint
        /// guarantees.
        /// </summary>
        public GoToCommand() : base(o=>
            GoToHelpers.OpenAndFind<ItemClass,ViewClass,ViewModelClass>(o),_ => Modules.Modules.ModuleAccessible(typeof(ViewClass))) { }
    }

    public class ShowItemByAttributeCommand : RelayCommand<object> {
        /// <summary>
        /// A null item is refused by CanExecute already; the throw covers a direct Execute call
        /// with null.
        /// </summary>
        public ShowItemByAttributeCommand() : base(o=>GoToHelpers.OpenAndFind(o??throw new ApplicationException("attempt to show null item?!")),
            o => o!=null && GoToHelpers.CanOpenItemShowerOf(o)) { }
    }
}
