/*
 * Keeps a loaded, optionally ordered copy of an entity set in LiveSet and reloads it each time SQL
 * Server reports that a watched query's results changed. The constructor captures the creating
 * thread's dispatcher, loads once, then subscribes a SqlDependency to the explicit query or to the
 * SQL text of the whole set. Each change notification subscribes again, then rebuilds on the
 * captured dispatcher and raises PropertyChanged for LiveSet. The file also holds an extension
 * that limits door openings to a half-open time interval.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;
using Csbehere.commoncs;

namespace Csbehere.Utils {
    //https://www.codeproject.com/Articles/806496/SqlDependency-Explained
    /// <summary>
    /// Udržuje materializovaný obsah DbSetu v LiveSet a pomocí SqlDependency jej znovu načte,
    /// kdykoliv databáze ohlásí změnu dat.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DbSetDependency<T> : INotifyPropertyChanged where T:class
    {
        //https://stackoverflow.com/questions/14830247/entity-framework-getting-the-underlying-sql-query-string-from-a-dbcontext-linq
        //https://stackoverflow.com/questions/24735191/entity-framework-code-first-to-generate-insert-update-and-delete-sql-show-the
        //https://stackoverflow.com/questions/26593802/why-cant-query-table-with-sqlcommand-on-connection-used-by-sqldependency
        //https://www.codeproject.com/Articles/806496/SqlDependency-Explained
        //https://docs.microsoft.com/en-us/previous-versions/visualstudio/visual-studio-2012/a52dhwx7(v%3dvs.110)?redirectedfrom=MSDN

        ObjectContext objectContext;
        DbSet<T> sourceSet;
        Func<IQueryable<T>, IOrderedQueryable<T>> ordering;
        Dispatcher callbackDispatcher;
        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<T> LiveSet { get; private set; }

        public DbSetDependency(CsbehereDbContext context, Func<IQueryable<T>, IOrderedQueryable<T>> aordering = null, String explicitDependency=null) 
        {
            // Dispatcher.FromThread returns null on a thread without a dispatcher, so the object
            // is meant to be created on the UI thread that rebuilds will run on.
            callbackDispatcher = Dispatcher.FromThread(Thread.CurrentThread); //aktuální - tj. UI
            objectContext = ((IObjectContextAdapter)context).ObjectContext;
            sourceSet = context.Set<T>();   //DbSet? s tím budou události
            ordering = aordering;  // použije se při RebuildCollection

            RebuildCollection();

            // Without explicitDependency the watched query selects the whole entity set.
            RegisterNotification(explicitDependency ?? objectContext.CreateObjectSet<T>().ToTraceString());
        }

        private void RebuildCollection()
        {
            // StoreWins overwrites already tracked entities with database values; otherwise the
            // query below would return the tracked instances with their old values.
            objectContext.Refresh(RefreshMode.StoreWins, sourceSet.Local); // aktualizuje data ve vazební kolekci
            if (ordering == null)
                LiveSet = sourceSet.ToList();  // a materializuje (načte nové výsledky) do LiveSet
            else
                LiveSet = ordering(sourceSet).ToList();
            // Raised after LiveSet is replaced, so bindings read the new list.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LiveSet)));
        }
        private void RegisterNotification(string query)
        {
            //https://www.codeproject.com/Articles/806496/SqlDependency-Explained
            var cmd=new SqlCommand(query, DBStateMonitor.DependencyConnection);
            var d=new SqlDependency(cmd);
            // A SqlDependency fires only once. Only Change notifications subscribe again, so any
            // other notification type ends live updates.
            d.OnChange += (sender, e) => {
                if (e.Type == SqlNotificationType.Change)
                {
                    // Re-subscribing before the rebuild lets changes made during the reload raise
                    // the next notification.
                    RegisterNotification(query);
                    // Invoke is synchronous: the notification thread waits until the rebuild on
                    // the UI thread finishes.
                    callbackDispatcher.Invoke(RebuildCollection);
                }
            };
            // The command has to run for the subscription to be registered; its result is
            // discarded. The connection is shared with DBStateMonitor, which locks it too.
            lock (DBStateMonitor.DependencyConnection)
                cmd.ExecuteScalar();
        }
    }

    internal static class DoorOpeningsIntervalFilter
    {
        /// <summary>
        /// Filters on the half-open interval from startdate inclusive to enddateplus1 exclusive, so
        /// passing the day after the last wanted day keeps that whole day. A null bound is left
        /// out, and with both null the query is returned unchanged.
        /// </summary>
        public static IQueryable<dooropening> FilterFromTo(this IQueryable<dooropening> q, DateTime? startdate, DateTime? enddateplus1)
        {
            if (startdate != null)
            {
                if (enddateplus1 != null)
                    return q.Where(a => a.requesttime >= startdate && a.requesttime < enddateplus1);
                else
                    return q.Where(a => a.requesttime >= startdate);
            }
            else
            {
                if (enddateplus1 != null)
                    return q.Where(a => a.requesttime < enddateplus1);
                else
                    return q;
            }
        }
    }
}
