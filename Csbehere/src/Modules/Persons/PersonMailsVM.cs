using JalnoTro;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using System.Windows;

namespace Csbehere.Modules.Persons
{
  /// <summary>
  /// ViewModel dat rozhrani pro e-mailove adresy osoby
  /// </summary>
  internal class PersonMailsVM
  {
    private CsbehereDbContext dbctx;

    /// <summary>
    /// Osoba, ke ktere se e-mailove adresy nabizeji
    /// </summary>
    public person person { get; set; }

    /// <summary>
    /// Konstruktor vytvari VM navazany na aktualni polozku PersonVM
    /// </summary>
    public PersonMailsVM(PersonVM p)
    {
      person = p.CurrentItem;
      dbctx = p.dbctx;
      // Ties the person's mail collection to the context's personmails set, so added or removed
      // addresses go through the same context the PersonVM saves.
      person.personmails.SetupNavigationProperty(dbctx.personmails);
    }

    /// <summary>
    /// Zobrazi formular pro vyber zarizeni - mobilu, ktera pak mohou sloouzit pro pristupy
    /// na zaklade ziskaneho potvrzeni
    /// </summary>
    /// <param name="pm"></param>
    void SelectAuthentDevices(personmail pm)
    {
      var f = new Dialogs.SelectAuthentDevicesV(dbctx, pm.authentdevices);
      if (f.ShowDialog() == true)
      {
        // prepisu do pm
        pm.authentdevices.Clear();
        foreach (authentdevice x in f.authentdevices)
          pm.authentdevices.Add(x);
        // Notifies bindings by hand, since editing the collection alone does not raise a change
        // for this property.
        pm.RaisePropertyChanged("authentdevices");
      }
    }

    RelayCommand<personmail> _authentdevicechecked;
    public RelayCommand<personmail> AuthentDeviceChecked
    {
      get
      {
        // Created once on first read, so the view always binds to the same command instance.
        return _authentdevicechecked ?? (_authentdevicechecked=
          new RelayCommand<personmail>(
            delegate(personmail pm)
            {
              SelectAuthentDevices(pm);
            }));
      }
    }

    RelayCommand<personmail> _authentdeviceunchecked;
    public RelayCommand<personmail> AuthentDeviceUnchecked
    {
      get
      {
        return _authentdeviceunchecked ?? (_authentdeviceunchecked =
          new RelayCommand<personmail>(
            delegate(personmail pm)
            {
              // Unchecking removes every device from this address, with no dialog or confirmation.
              pm.authentdevices.Clear();
              pm.RaisePropertyChanged("authentdevices");
            }));
      }
    }
  }
}
