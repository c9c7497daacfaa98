/*
 * Moves a set of files out of a base directory into a backup directory as soon as a
 * BackupDirectory is constructed, keeping each file's path relative to the base. If any move
 * fails, the files already moved are put back, the backup folder is deleted and the exception is
 * rethrown. Afterwards the caller either moves everything back with RestoreOriginal or discards
 * the copy with DeleteBackup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace CsbehereUpdater
{
	class BackupDirectory
	{
        private List<FileInfo> _files;
        private string _backupPath;
        private DirectoryInfo _backupDir;
        private DirectoryInfo _baseDir;
        /// <summary>
        /// Backup path of each file moved so far, in the same order as _files; RestoreOriginal
        /// pairs the two lists by index.
        /// </summary>
        private List<string> _newLocations=new List<string>();

        internal BackupDirectory(DirectoryInfo baseDir, IEnumerable<FileInfo> files,string dirName,StringWriter log)
        {
            _baseDir = baseDir;
            _files = files.ToList();
            _backupPath = dirName;
            _backupDir = Directory.CreateDirectory(_backupPath);
            MoveToBackUp(log);
        }

        public DirectoryInfo BackupDir { get => _backupDir; }
        public DirectoryInfo BaseDir { get => _baseDir; }

        void MoveToBackUp(StringWriter log)
        {
            log.WriteLine("Creating backup");
            try
            {
                foreach (var i in _files)
                {
                    log.WriteLine("moving " + i.FullName.Substring(_baseDir.FullName.Length + 1));
                    // Strips the base path plus one separator to get the relative path, so each
                    // file must lie under the base directory; e.g. base C:\app and file
                    // C:\app\bin\x.dll give bin\x.dll under the backup path.
                    string backuppth = Path.Combine(_backupPath, i.FullName.Substring(_baseDir.FullName.Length + 1));
                    new FileInfo(backuppth).Directory.Create();
                    File.Move(i.FullName, backuppth);
                    _newLocations.Add(backuppth);
                }
            }
            catch (Exception e) 
            {
                log.WriteLine("Creating backup failed: " + e.Message);
                RestoreOriginal(log);
                DeleteBackup();
                throw;
            }
        }
        public void RestoreOriginal(StringWriter log)
        {
            log.WriteLine("Restoring backup");
            for (int i = 0; i < _newLocations.Count; i++)
            {
                log.WriteLine("moving " + Path.GetFileName(_newLocations[i]));
                try
                {
                    // Only files listed in _newLocations are moved back, so after a partial backup
                    // just those return; an IOException on one file is logged and the loop goes
                    // on.
                    File.Move(_newLocations[i], _files[i].FullName);
                }
                catch (IOException) 
                { log.Write(" failed"); }
            }
        }
        public void DeleteBackup()
        {
            try
            {
                // Recursive delete; any error is swallowed, so a leftover backup folder is not
                // reported.
                _backupDir.Delete(true);
            }
            catch (Exception) { }
        }
    }
}
