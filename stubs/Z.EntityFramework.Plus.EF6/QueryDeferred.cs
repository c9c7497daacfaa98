// Stand-in for Z.EntityFramework.Plus (not served by the package feed): an immediate query method (Any, Single, …) deferred until its value is read.
using System;

namespace Z.EntityFramework.Plus
{
    public class QueryDeferred<T>
    {
        private readonly Lazy<T> _value;

        public QueryDeferred(Func<T> execute)
        {
            _value = new Lazy<T>(execute);
        }

        /// <summary>Keeps the query deferred; it runs when Value is first read.</summary>
        public QueryDeferred<T> FutureValue() => this;

        public T Value => _value.Value;

        public T Execute() => _value.Value;
    }
}
