/*
 * Finds the web application's assembly by starting from the current application instance's type
 * and walking up through base types in the "ASP" namespace. EntryAssembly is computed once, at
 * type initialization, and is null if there is no current HTTP context at that moment.
 */
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;

namespace PelriDor.Extensions
{
    public static class ExceptionLogger
    {
        private static Assembly GetWebEntryAssembly()
        {
            if (HttpContext.Current == null || HttpContext.Current.ApplicationInstance == null)
                return null;

            var type = HttpContext.Current.ApplicationInstance.GetType();
            while (type != null && type.Namespace == "ASP")
                type = type.BaseType;
            return type == null ? null : type.Assembly;
        }

        public static Assembly EntryAssembly { get; private set; } = GetWebEntryAssembly();
    }
}
