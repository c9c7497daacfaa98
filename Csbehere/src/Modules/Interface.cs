/*
 * Declares contracts for item editors that start viewing, editing, inserting or cloning an item,
 * for factories that create, find or duplicate entities in a database context, and for selecting
 * an item.
 */
using Lantavex.UI.Desktop;
using JalnoTro;

namespace Csbehere.Modules
{
    public interface IItemVM<T> : INotifyContextSaved
    {
        bool Contains(T item);
        void InitEdit(T item, bool editing);
        void InitInsert();
        void InitClone(T tobecloned);
    }

    /// <summary>
    /// Uninitialized comes first, so it is the enum's default value.
    /// </summary>
    public enum ItemEditorState { Uninitialized, Viewing, Editing, Inserting };

    public interface IEntityFactory<T>
    {
        T CreateAndRegisterNew(CsbehereDbContext dbctx);
        T FindInContext(CsbehereDbContext dbctx, T a);
        T CreateAndRegisterDuplicate(CsbehereDbContext dbctx, T a);
    }

    public interface ICanSelect<T>
    {
        void SelectItem(T item);
    }
}
