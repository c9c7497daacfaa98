/*
 * Wraps a backup record from the updater library for display. It copies the record's dates and
 * path, and derives a file name and a version from that path.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;

namespace DbRestorer
{
    /// <summary>
    /// Informace o databázové záloze pro potřeby zobrazení v GUI
    /// </summary>
    public class DbBackupInfo : csbehereupd.DBUpdater.DbBackup
    {
        public DbBackupInfo(csbehereupd.DBUpdater.DbBackup b)
        {
            BackupDate = b.BackupDate;
            CreationDate = b.CreationDate;
            FullPath = b.FullPath;
        }

        #region Computed properties

        public string FileName => Path.GetFileName(FullPath);

        public string Version
        {
            get
            {
                // For a file named csbehere_V12_full.bak, group 1 captures "12"; a name with no
                // digits after csbehere_V shows "?".
                var m = Regex.Match(FileName, @"csbehere_V(\d+)_.*");
                return m.Success ? m.Groups[1].ToString() : "?";
            }
        }

        #endregion
    }
}
