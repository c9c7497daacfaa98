/*
 * Shows registered modules as rows of name and caption in a table view model. Rows are rebuilt
 * from Modules.Items sorted by caption, and inserting and deleting are switched off.
 */
using Lantavex.Base;
using Lantavex.Entity;

using Csbehere.CommonControls;
using Csbehere.Properties;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

using System.Windows.Controls;

namespace Csbehere.Modules.ModuleAccesses
{
  /// <summary>
  /// Row identity rests on Name alone, so two rows with the same Name but different captions count
  /// as equal.
  /// </summary>
  class ModuleName : VMBase, IKeyEquatable<ModuleName>, IComparableByKey<ModuleName>
  {
    public string Name { get; set; }
    public string Caption { get; set; }

    public bool KeyEquals(ModuleName other)
    {
      return Name == other.Name;
    }

    public Expression<Func<ModuleName, bool>> GetKeyComparer()
    {
      // The expression captures this instance, so it matches other rows whose Name equals this
      // one's.
      return other => Name == other.Name;
    }
  }

  class ModuleAccessesVM : TableVMBase<ModuleName, ModuleAccessV, ModuleAccessVM>
  {
    public ModuleAccessesVM(DataGrid maingrid)
      : base(maingrid)
    {
    }

    protected override void FillItems()
    {
      // Each key-value pair becomes a row, with Name taken from the key and Caption from the
      // value; the collection is replaced rather than edited.
      Items = new ObservableCollection<ModuleName>(Modules.Items.OrderBy(m => m.Value.Caption).Select(m => new ModuleName() { Name = m.Key, Caption = m.Value.Caption }));
    }

    protected override string GenericTitle
    {
      get
      {
        return "Moduly";
      }
    }

    override internal bool CanInsert
    {
      get
      {
        return false;
      }
    }

    override internal bool CanDelete
    {
      get
      {
        return false;
      }
    }

    protected override bool DeleteWarning()
    {
      return false;
    }
  }
}
