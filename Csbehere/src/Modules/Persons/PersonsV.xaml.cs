/*
 * Persons user control, marked with the module attribute and as the view that shows person items.
 */
using Csbehere.Utils;
using JalnoTro;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Persons
{
  /// <summary>
  /// Interaction logic for PersonsV.xaml
  /// </summary>
  [PersonsModuleInfo()]
  [ItemShower(typeof(person))]
  public partial class PersonsV : UserControl
  {
    public PersonsV()
    {
      InitializeComponent();
      // Must follow InitializeComponent, which creates DGPersons and its inner grid.
      DataContext = new PersonsVM(DGPersons.DGAndStats.InnerGrid);
    }
  }
}
