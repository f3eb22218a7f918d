// Stand-in for the tools library (ToolsHelper): the per-device registration ini file. Instead of the
// library's registration store it keeps a plain ini file, %LOCALAPPDATA%\PodTrans\DeviceReg.ini,
// with one "serial=count" line per device under [Devices].
using System;
using System.Collections.Generic;
using System.IO;

namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// Records devices in the registration ini file.
    /// </summary>
    public class DeviceRegInfo
    {
        private static readonly DeviceRegInfo _instence = new DeviceRegInfo();

        private readonly object _locker = new object();

        private readonly string _iniFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PodTrans", "DeviceReg.ini");

        /// <summary>
        /// The one instance.
        /// </summary>
        public static DeviceRegInfo getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// The number of times the device has been recorded. With flag true this opening is
        /// recorded first (the count goes up by one and the file is written).
        /// </summary>
        public object GetDeviceRegIniInfoByKey(string deviceSerial, bool flag)
        {
            lock (_locker)
            {
                List<string> lines = new List<string>();
                if (File.Exists(_iniFile))
                {
                    lines.AddRange(File.ReadAllLines(_iniFile));
                }
                if (lines.Count == 0)
                {
                    lines.Add("[Devices]");
                }

                int index = lines.FindIndex(l => l.StartsWith(deviceSerial + "=", StringComparison.Ordinal));
                int times = 0;
                if (index >= 0)
                {
                    int.TryParse(lines[index].Substring(deviceSerial.Length + 1), out times);
                }
                if (flag)
                {
                    times++;
                    string line = deviceSerial + "=" + times;
                    if (index >= 0)
                    {
                        lines[index] = line;
                    }
                    else
                    {
                        lines.Add(line);
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(_iniFile));
                    File.WriteAllLines(_iniFile, lines);
                }
                return times;
            }
        }
    }
}
