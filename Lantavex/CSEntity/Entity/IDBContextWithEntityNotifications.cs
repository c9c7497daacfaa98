using System.Data.Entity;

namespace Lantavex.Entity
{
    /// <summary>
    /// A context whose saved changes are announced through EntityNotifications, at once or, inside a
    /// TransactionForNotifications, when that transaction commits.
    /// </summary>
    public interface IDBContextWithEntityNotifications
    {
        int SaveChangesWithoutNotifications();
        DbContextTransaction BeginDbContextTransaction(TransactionForNotifications xact);
        void NotifyTransactionStopped();
        void NotifyNoTransaction();
    }
}
