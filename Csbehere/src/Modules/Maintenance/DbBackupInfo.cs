using System;

namespace Csbehere.Modules.Maintenance
{
    /// <summary>
    /// One backup set of a backup file, as RESTORE HEADERONLY lists it (properties are read by column
    /// name), plus the file it is in and whether the file could be read (fields, not columns).
    /// </summary>
    public class DbBackupInfo
    {
        public string BackupName { get; set; }
        public string BackupDescription { get; set; }
        public string DatabaseName { get; set; }
        public short? Position { get; set; }
        public DateTime? BackupStartDate { get; set; }
        public DateTime? BackupFinishDate { get; set; }

        public string FullPath;
        public bool IsFaulted;
    }
}
