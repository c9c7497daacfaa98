/*
 * Builds the favourites buttons for the logged-in person: one for each favourite module found in
 * the module registry, then one for each favourite controller, which opens that controller's door.
 * The three database queries are registered as futures so they are sent together. Results stream
 * lazily from an iterator that keeps one database context open until enumeration ends. Every
 * button runs the caller's extra action after its own work.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using CSBeHereEFPlus;
using CalteTo;
using Z.EntityFramework.Plus;

namespace Csbehere.Main
{
    public static class FavouriteButtons
    {
        /// <summary>
        /// As an iterator, nothing runs until the result is enumerated, and with no logged-in
        /// person the sequence is empty; the context is disposed when enumeration finishes or the
        /// enumerator is disposed.
        /// </summary>
        public static IEnumerable<ButtonData> GetFavouriteButtons(System.Action additionalaction)
        {
            if (App.LoggedPersonId is int personid)
            using (CsbehereDbContext db = new CsbehereDbContext())
            {
                System.Linq.IQueryable<int> Ucpf_ControllerIds = db.AllowedControllersForPerson(personid).Select(c => c.controllerid);

                System.Linq.IQueryable<string> Ucpf_ModuleNames =
                        from pmf in db.personmodulefavourites
                        where pmf.personid == personid
                        select pmf.modulename;

                var Ufpc_Items =
                    from pcf in db.personcontrollerfavourites.Include(p => p.controller)
                    where pcf.personid == personid
                    select pcf;

                // All three futures are declared before any is read, so the first read sends all
                // three queries in one batch instead of three round trips.
                var Ucpf_ModuleFuture = Ucpf_ModuleNames.Future();
                var Ufpc_Future = Ufpc_Items.Future();
                var Ucpf_ControllerFuture = Ucpf_ControllerIds.Future();
                using (var Ucpf_Enumerator = Ucpf_ModuleFuture.GetEnumerator())
                while (Ucpf_Enumerator.MoveNext()){
                    var modulename = Ucpf_Enumerator.Current;
                    // Module names missing from the registry are skipped, so a stale favourite
                    // yields no button.
                    if (Modules.Modules.Items.TryGetValue(modulename, out Modules.View view)) {
                        var button = new ButtonData {
                            Action = ()=>{
                                DocumentManager.FindOrCreateDocument_DDC(view.view);
                                additionalaction?.Invoke();
                            },
                            Drawing=(System.Windows.Media.Drawing) System.Windows.Application.Current.FindResource("Capa_1"),
                            Label = view.Caption,
                            SmallIconGetter = ()=>view.SmallIcon
                        };
                        view.SmallIconChanged += button.SmallIconChanged;
                        yield return button;
                    }
                }
                // Allowed controller ids go into a set so each favourite is checked in constant
                // time.
                var Ufp_Controllers = new HashSet<int>(Ucpf_ControllerFuture);
                using (var Ufpc_Enumerator = Ufpc_Future.GetEnumerator())
                while(Ufpc_Enumerator.MoveNext()){
                    var c = Ufpc_Enumerator.Current;
                    // A favourite controller outside the allowed set still gets a button, but the
                    // second delegate given to RelayCommand returns false for it.
                    bool canopen = Ufp_Controllers.Contains(c.controllerid.NotNullFK());
                    yield return new ButtonData{
                        Command = new RelayCommand(()=>{
                                // Convert.ToUInt16 throws OverflowException when openTime is
                                // negative or above 65535.
                                ServerAccess.InvokeNoThrow<ushort?>(cbha=>
                                    cbha.OpenLantavexDoor_HandleControllerNotConnected(c.controller.serialnr, System.Convert.ToUInt16(c.openTime), msg=>System.Windows.MessageBox.Show(msg))
                                );
                                additionalaction?.Invoke();
                            }
                            ,()=>canopen
                        ),
                        Image =(System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("_082_bellDrawingImage"),
                        Label =c.controller.name,
                    };
                }
                
            }
        }
    }
}
