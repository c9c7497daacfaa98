using System;
using System.Linq;
using System.Linq.Expressions;
using JalnoTro;

namespace Csbehere.Utils
{
    /// <summary>
    /// Pro aktivitu ve filtrování intervalů
    /// </summary>
    static class AuthenticationsIntervalFilter
    {

        /// <summary>
        /// Aplikuj filtr intervalu ve formě dotazovatelného.
        /// </summary>
        /// <param name="q">Dotazovatelné, do kterého se aplikuje filtrování.</param>
        /// <param name="startdate">Včetně</param>
        /// <param name="enddateplus1">Exkluzivní</param>

        static public IQueryable<authentication> AuthenticationsFilterElletra(this IQueryable<authentication> q, DateTime? startdate, DateTime? enddateplus1)
        {
            // Start is inclusive and the end is exclusive, so a caller passing the day after the
            // last wanted day gets whole days. For example, 1 to 31 March needs an end of 1 April.
            if (startdate != null)
            {
                if (enddateplus1 != null)
                {
                    return q.Where(a => a.requesttime >= startdate.Value && a.requesttime < enddateplus1.Value);
                }
                else
                {
                    return q.Where(a => a.requesttime >= startdate.Value);
                }
            }
            else if (enddateplus1 != null)
            {
                return q.Where(a => a.requesttime < enddateplus1.Value);
            }
            else
            {
                // With no bounds at all, the query is returned unchanged and nothing is filtered.
                return q;
            }
        }

    }
}
