using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Lantavex.Entity
{
    /// <summary>
    /// A database transaction on a notifying context. Changes saved inside it are collected and
    /// announced only after Commit; a transaction disposed without Commit is rolled back and
    /// announces nothing.
    /// </summary>
    public class TransactionForNotifications : IDisposable
    {
        private readonly IDBContextWithEntityNotifications _context;
        private readonly DbContextTransaction _transaction;
        private readonly Dictionary<Type, Dictionary<object, DbChangeValue>> _changes = new Dictionary<Type, Dictionary<object, DbChangeValue>>();
        private bool _finished;

        public TransactionForNotifications(IDBContextWithEntityNotifications context)
        {
            _context = context;
            _transaction = context.BeginDbContextTransaction(this);
        }

        /// <summary>
        /// Records a change; a later change of the same entity keeps the first old value.
        /// </summary>
        public void TrackObject(Type type, object entity, DbChangeValue change)
        {
            Dictionary<object, DbChangeValue> byEntity;
            if (!_changes.TryGetValue(type, out byEntity))
                _changes[type] = byEntity = new Dictionary<object, DbChangeValue>();
            DbChangeValue earlier;
            if (byEntity.TryGetValue(entity, out earlier))
            {
                if (earlier.State != EntityState.Added)
                    change.OldObject = earlier.OldObject;
                if (earlier.State == EntityState.Added && change.State != EntityState.Deleted)
                    change.State = EntityState.Added;
            }
            byEntity[entity] = change;
        }

        public void Commit()
        {
            _transaction.Commit();
            _finished = true;
            _context.NotifyTransactionStopped();
            EntityNotifications.NotifyAsync(_changes.ToDictionary(c => c.Key, c => c.Value.Values.AsEnumerable()));
        }

        public void Dispose()
        {
            if (!_finished)
            {
                _finished = true;
                _transaction.Rollback();
                _context.NotifyTransactionStopped();
            }
            _transaction.Dispose();
        }
    }
}
