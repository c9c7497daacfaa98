/*
 * Records exceptions in two places: a form post to an external bug tracker, and an exceptionlog
 * row with its inner exceptions. Both public log methods ignore exceptions whose inner exception
 * is an SqlException with State 0 caused by a Win32Exception. They serialize on _lock and post to
 * the tracker only when no debugger is attached. They then save to the database and swallow every
 * error. SaveToDb can also be called directly; it lets its errors through and returns the saved
 * row.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace MilaLio.Logging
{
    public static class ExceptionLogging
    {
        public static void SetLicenseId(int? lid)
		{
			licenseid = lid;
		}

		/// <summary>
		/// Created on first use and reused afterwards; SendToBT runs only inside _lock in the log
		/// methods.
		/// </summary>
		static HttpClient client => _client ?? ( _client = new HttpClient() );
		private static HttpClient _client;

		/// <summary>
		/// Builds a comment from the machine name, license id, entry assembly name and versions,
		/// and the full exception text, then returns the tracker's response body. The short
		/// description starts with "handled: " or "FATAL: ", and line breaks in the message are
		/// turned into spaces so it stays on one line.
		/// </summary>
		private static async Task<String> SendToBT(Exception e, bool handled)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine("MachineName: " + Environment.MachineName);
			sb.AppendLine($"licenseID: {licenseid}");
			sb.AppendLine("assemblyname: " + EntryAssembly?.GetName().Name);
			sb.AppendLine($"assemblyversion: {EntryAssembly?.GetName().Version}");
			sb.AppendLine("productversion: " + (EntryAssembly == null ? null : FileVersionInfo.GetVersionInfo(EntryAssembly.Location).ProductVersion));
			sb.AppendLine("fileversion: " + (EntryAssembly == null ? null : FileVersionInfo.GetVersionInfo(EntryAssembly.Location).FileVersion));
			
			sb.AppendLine(e.ToString());

			return await client.PostAsync("http://bugtracker.example/btnet/insert_bug.aspx", new FormUrlEncodedContent(new Dictionary<string, string>()
			{
				{"username", "reporter"},
				{"password", "<password>"},
				{"short_desc", (handled ? "handled: " : "FATAL: ") + e.Message.Replace('\r', ' ').Replace('\n', ' ')},
				{"comment", sb.ToString()},
				{"projectid", "3"}
			})).Result.Content.ReadAsStringAsync().ConfigureAwait(false);
		}

        /// <summary>
        /// Defaults to the process entry assembly, which is null when the code runs without a
        /// managed entry point; in that case every version field is null.
        /// </summary>
        public static Assembly EntryAssembly { private get; set; } = Assembly.GetEntryAssembly();

        private static int? licenseid;

        /// <summary>
        /// Matches a lost SQL Server connection, where the direct inner exception is an
        /// SqlException with State 0 wrapping a Win32Exception; SaveToDb would need that same
        /// database.
        /// </summary>
        private static Boolean IsExceptionDeadSqlServer(Exception e)
        {
            return e.InnerException is SqlException sqle && sqle.State == 0 && sqle.InnerException is Win32Exception;
        }
        
        /// <summary>
        /// Shared by all three methods; SaveToDb takes it again while a log method already holds
        /// it, which works because Monitor locks are reentrant on the same thread.
        /// </summary>
        private static object _lock = new object();

        public static void LogUnhandledException(Exception e)
        {
            if (IsExceptionDeadSqlServer(e))
                return;

            lock (_lock)
            {
                try
                {
                    // The tracker post has its own catch, so SaveToDb still runs when the post
                    // fails; the outer catch keeps logging from ever throwing to the caller.
                    if (!Debugger.IsAttached)
                    {
                        try
                        {
                            SendToBT(e, false).Wait();
                        }
                        catch
                        { }
                    }
                    SaveToDb(e);
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Same flow as LogUnhandledException, except the report is marked handled and
        /// sendtobt=false keeps it database-only.
        /// </summary>
        public static void LogHandledException(Exception e, Boolean sendtobt = true)
        {
            if (IsExceptionDeadSqlServer(e))
                return;

            lock (_lock)
            {
                try
                {
                    if (sendtobt && !Debugger.IsAttached)
                    {
                        try
                        {
                            SendToBT(e, true).Wait();
                        }
                        catch
                        { }
                    }
                    SaveToDb(e);
                }
                catch
                { }
            }
        }
        /// <summary>
        /// For a ReflectionTypeLoadException, the message of each loader exception is appended,
        /// plus the fusion log of any FileNotFoundException that has one, and each block ends with
        /// a blank line.
        /// </summary>
        public static exceptionlog SaveToDb(Exception e)
        {
            lock (_lock)
            {
                using (CsbehereDbContext ctx = new CsbehereDbContext())
                {
                    string hlaska = e.Message;
                    if (e is ReflectionTypeLoadException refex)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (var item in refex.LoaderExceptions)
                        {
                            sb.AppendLine(item?.Message);
                            if (item is FileNotFoundException fnfe && !string.IsNullOrEmpty(fnfe.FusionLog))
                            {
                                sb.AppendLine("Fusion Log:");
                                sb.AppendLine(fnfe.FusionLog);
                            }
                            sb.AppendLine();
                        }

                        hlaska += sb.ToString();
                    }
                    exceptionlog el = new exceptionlog()
                    {
                        msg = hlaska,
                        exceptionlog1 = e.StackTrace ?? "<no stack trace>",
                        computername = Environment.MachineName,
                        assemblyversion = EntryAssembly?.GetName().Version?.ToString(),
                        productversion = EntryAssembly == null ? null : FileVersionInfo.GetVersionInfo(EntryAssembly.Location).ProductVersion,
                        fileversion = EntryAssembly == null ? null : FileVersionInfo.GetVersionInfo(EntryAssembly.Location).FileVersion,
                        networkdeployed = false

                    };
                    ctx.exceptionlogs.Add(el);

                    // Walks the tree depth-first. An AggregateException adds each inner exception
                    // and then descends into it; any other exception follows its single
                    // InnerException. For Aggregate(A, B), where A wraps C, the rows are A, C, B.
                    void WriteInnerExceptions(Exception exc)
                    {
                        if (exc is AggregateException ag)
                            foreach (var item in ag.InnerExceptions)
                            {
                                el.innerexceptionlogs.Add(new innerexceptionlog { msg = item.Message, exceptionlog = item.StackTrace ?? "" });
                                WriteInnerExceptions(item);
                            }
                        else if (exc.InnerException != null)
                        {
                            el.innerexceptionlogs.Add(new innerexceptionlog { msg = exc.InnerException.Message, exceptionlog = exc.InnerException.StackTrace ?? "" });
                            WriteInnerExceptions(exc.InnerException);
                        }


                    }
                    WriteInnerExceptions(e);

                    ctx.SaveChangesWithoutNotifications();

                    return el;


                }
            }

        }

    }
}
