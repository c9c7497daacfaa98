/*
 * Declares Duplicate, producing a T for a given DbContext-derived target context.
 */
using System.Data.Entity;

namespace JalnoTro {
    public interface IDuplicatable<DbCtxClass, T> where DbCtxClass: DbContext {
        T Duplicate(DbCtxClass targetcontext);
    }
}
