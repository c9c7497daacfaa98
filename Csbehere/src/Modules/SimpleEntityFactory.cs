/*
 * Makes entities of type T for the list editors: CreateAndRegisterNew adds a blank one to the
 * context, and FindInContext loads one by the key of a given item. CreateAndRegisterDuplicate
 * copies an existing row's values into a new entity and then resets its key.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using JalnoTro;
using Lantavex.Entity;

namespace Csbehere.Modules
{
    /// <summary>
    /// Creates a plain new entity, finds one by key, or duplicates one's values under a new key.
    /// </summary>
    public class SimpleEntityFactory<T> : IEntityFactory<T> where T : class, IKeyEquatable<T>, new()
    {
        public virtual T CreateAndRegisterNew(CsbehereDbContext dbctx) => dbctx.Set<T>().Add(new T());

        /// <summary>
        /// Throws ItemNotFoundException when no row has the item's key, meaning it was deleted
        /// meanwhile.
        /// </summary>
        public virtual T FindInContext(CsbehereDbContext dbctx, T a) =>
            dbctx.Set<T>().SingleOrDefault(a.GetKeyComparer()) ?? throw new ItemNotFoundException("Položka už neexistuje, zřejmě ji někdo smazal.");

        public virtual T CreateAndRegisterDuplicate(CsbehereDbContext dbctx, T a)
        {
            // The original is read without tracking, so the context tracks only the copy that
            // takes its values.
            var original = dbctx.Set<T>().AsNoTracking().Single(a.GetKeyComparer());
            var copy = CreateAndRegisterNew(dbctx);
            var entry = dbctx.Entry(copy);
            entry.CurrentValues.SetValues(original);
            // Each key property is reset to its type's default; for example, an int key 57 becomes
            // 0, so the copy does not keep the original's key.
            foreach (var k in ((IObjectContextAdapter)dbctx).ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers)
            {
                var prop = entry.Property(k.Name);
                prop.CurrentValue = Activator.CreateInstance(prop.CurrentValue.GetType());
            }
            return copy;
        }
    }
}
