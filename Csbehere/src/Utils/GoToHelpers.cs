using Lantavex.UI.Desktop;
using Csbehere.Modules;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Utils
{
    public static class GoToHelpers
    {
        public static void OpenAndFind<ItemClass,ViewClass,ViewModelClass>(ItemClass item, Action<ItemClass, ViewModelClass> selector) where ViewClass:UserControl,new() where ViewModelClass:class
            {
            // Without module access only a message is shown, and the selector is never called.
            if (Modules.Modules.ModuleAccessible(typeof(ViewClass)))
            {

                //přidáno DDC, protože tohle se pak používalo i na moduly, které nepíšu já a byly z velké části továrnami na souvisejicí moduly
                //ty obvykle používají _corrcooperate.ShowEmployeeCard, _corrcooperate.ShowCorporationCustomerCard, ...
                //z celkem podobnými kódy (a to je Globals, což to nepřímo také, protože se tyto vždy dívají do Globals.MainWinObj,
                // a ten je tehdy nastaven na AppMain, tedy DDC nefunguje
                DocumentManager.FindOrCreateDocument_DDC<ViewClass, ViewModelClass>(null, delegate (ViewModelClass vm)
                {
                    selector(item, vm);
                });

            } else
            {
                MessageBox.Show("Nemáte oprávnění pro modul " + ModuleCaptionHelper.GetModuleCaption(typeof(ViewClass)));
            }
            }
        public static void OpenAndFind<ItemClass,ViewClass,ViewModelClass>(ItemClass item)  where ViewClass:UserControl,new() where ViewModelClass: class, ICanSelect<ItemClass>
        {
                OpenAndFind<ItemClass, ViewClass, ViewModelClass>(item, (i, vm) => vm.SelectItem(i));
            
        }
        /// <summary>
        /// Finds the view through the item's runtime type, then calls SelectItem on the view model
        /// for the first ICanSelect&lt;X&gt; whose X accepts that type.
        /// </summary>
        public static void OpenAndFind(object item)
        {
            var itemShowerType=ItemShowerAttribute.FindItemShower(item.GetType());
            if (itemShowerType==null)
            {
                MessageBox.Show("Není dostupný žádný modul pro prohlížení vybraného objektu");
            } else if (!Modules.Modules.ModuleAccessible(itemShowerType))
            {
                MessageBox.Show("Nemáte oprávnění pro modul " + ModuleCaptionHelper.GetModuleCaption(itemShowerType));
            } else
            {

                object vm=DocumentManager.FindOrCreateDocument_DDC(itemShowerType).DataContext;

                foreach (var item2 in vm.GetType().GetInterfaces())
                    if (item2.IsGenericType && item2.GetGenericTypeDefinition() == typeof(ICanSelect<>) && item2.GenericTypeArguments.Single().IsAssignableFrom(item.GetType()))
                    {
                        ((dynamic)vm).SelectItem((dynamic)item);
                        return;
                    }
                // A view exists for the item, but its view model cannot select it.
                throw new ApplicationException("itemshower found, but cannot show the requested item!");
            }
        }
        public static bool CanOpenItemShowerOf(object item)
        {
            var itemShowerType=ItemShowerAttribute.FindItemShower(item.GetType());
            return itemShowerType!= null && Modules.Modules.ModuleAccessible(itemShowerType);
        }
    }


}
