/*
 * Abstract job taking two strings, with a helper that formats bracketed date patterns.
 */
using Quartz;
using System;
using System.Text.RegularExpressions;

namespace MilaLio.Scheduling.Jobs
{
    public abstract class BackupDbJob : ATypedBase<String, String>
    {
        public readonly static String ControlSequenceRegex = @"\[([^]]+)\]";

        /// <summary>
        /// Each [fmt] is replaced by date.ToString(fmt), so "db_[yyyy].bak" becomes db_ plus the
        /// four-digit year plus .bak.
        /// </summary>
        public static String ReplaceControlSequences(String input, DateTime date) =>
            Regex.Replace(input, ControlSequenceRegex, e => date.ToString(e.Value.Trim('[', ']')));
    }
}
