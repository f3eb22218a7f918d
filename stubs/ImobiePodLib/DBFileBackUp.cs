// Stand-in for the device library (ImobiePodLib): copies a device's database (its device.xml) to
// the folder named by the BackupFolder setting, and back.
using System;
using System.Collections.Generic;

namespace ImobiePodLib
{
    /// <summary>
    /// Backs up and restores device databases.
    /// </summary>
    public class DBFileBackUp
    {
        private static readonly DBFileBackUp _instence = new DBFileBackUp();

        public static DBFileBackUp getInstence()
        {
            return _instence;
        }

        public void BackupDBFile(IPod ipod)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The backups of a device, newest first, as file paths.
        /// </summary>
        public List<string> GetBackupFiles(string serialNumber)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies a backup back onto its device and reloads it.
        /// </summary>
        public void RestoreDBFile(IPod ipod, string backupFile)
        {
            throw new NotImplementedException();
        }
    }
}
