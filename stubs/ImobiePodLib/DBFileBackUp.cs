// Stand-in for the device library (ImobiePodLib): copies a device's database (its device.xml) to
// <BackupFolder setting>/<serial>/<yyyyMMddHHmmss>.xml, lists those copies and copies one back.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using ToolsHelper.SysLog;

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

        /// <summary>
        /// Copies the device's device.xml into the backup folder. It runs on a thread nobody
        /// waits for, so a failure is logged.
        /// </summary>
        public void BackupDBFile(IPod ipod)
        {
            try
            {
                string folder = DeviceBackupFolder(ipod.DeviceInfo.SerialNumber);
                Directory.CreateDirectory(folder);
                ipod.SaveDeviceXmlAs(Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml"));
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// The backups of a device, newest first, as file paths.
        /// </summary>
        public List<string> GetBackupFiles(string serialNumber)
        {
            string folder = DeviceBackupFolder(serialNumber);
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder, "*.xml").OrderByDescending(f => Path.GetFileName(f), StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Copies a backup back onto its device and reloads it.
        /// </summary>
        public void RestoreDBFile(IPod ipod, string backupFile)
        {
            ipod.ReplaceDeviceXml(backupFile);
        }

        private static string DeviceBackupFolder(string serialNumber)
        {
            string backupFolder = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["BackupFolder"]);
            return Path.Combine(backupFolder, serialNumber);
        }
    }
}
