// Stand-in for Z.EntityFramework.Plus (not served by the package feed): the deferred result of a Future() query.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Z.EntityFramework.Plus
{
    public class QueryFutureEnumerable<T> : IEnumerable<T>
    {
        private readonly IQueryable<T> _query;
        private List<T> _result;

        public QueryFutureEnumerable(IQueryable<T> query)
        {
            _query = query;
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (_result == null)
                _result = _query.ToList();
            return _result.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
