/*
 * Adds a FromSqlInterpolated extension that turns an interpolated string into a parameterized
 * DbSet.SqlQuery call. It also adds an AsTracking extension that returns the query unchanged.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace JalnoTro
{
  public static class DbSetExtensions
  {
    public static DbSqlQuery<T> FromSqlInterpolated<T>(this DbSet<T> dbset, FormattableString sql) where T : class
    {
      object[] parms = new object[sql.ArgumentCount];
      string[] pnames = new string[sql.ArgumentCount];
      for (int i = 0; i < sql.ArgumentCount; i++)
      {
        parms[i] = sql.GetArgument(i);
        pnames[i] = string.Format("@p{0}", i);
      }
      // The format is rebuilt with placeholder names instead of values, so "id = {0}" becomes "id
      // = @p0", and the values are passed separately as parms.
      FormattableString safesql = FormattableStringFactory.Create(sql.Format, pnames);
      return dbset.SqlQuery(safesql.ToString(), parms);
    }
  }
  public static class IQueryableExtensions
  {
    public static System.Linq.IQueryable<T> AsTracking<T>(this IQueryable<T> q)
    {
      return q;
    }
  }
}
