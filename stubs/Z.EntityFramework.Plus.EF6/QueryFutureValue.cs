// Stand-in for Z.EntityFramework.Plus (not served by the package feed): the deferred result of a FutureValue() query.
using System.Linq;

namespace Z.EntityFramework.Plus
{
    public class QueryFutureValue<T>
    {
        private readonly IQueryable<T> _query;
        private bool _loaded;
        private T _value;

        public QueryFutureValue(IQueryable<T> query)
        {
            _query = query;
        }

        public T Value
        {
            get
            {
                if (!_loaded)
                {
                    _value = _query.FirstOrDefault();
                    _loaded = true;
                }
                return _value;
            }
        }
    }
}
