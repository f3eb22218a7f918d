// Stand-in for the device library (ImobiePodLib): copies a device's database to the PC.
using System;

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
    }
}
