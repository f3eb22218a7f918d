// Stand-in for the device library (ImobiePodLib): device notifications. Instead of listening to
// USB, a worker thread scans the folder named by the DeviceFolder setting about once a second:
// each subfolder holding a device.xml is one connected device, and removing it disconnects it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using ImobiePodLib.CPod;
using IPhoneConnector;
using ToolsHelper.SysLog;

namespace ImobiePodLib
{
    /// <summary>
    /// Answers whether the helper that creates a device's XML files may run.
    /// </summary>
    public delegate void NeedCreateXMLHandler(ref bool runHelperExe);

    /// <summary>
    /// Watches for devices and raises the connection events. Handlers run on the watcher's thread.
    /// </summary>
    public static class Device
    {
        private static readonly object _locker = new object();

        private static string _deviceFolder;

        private static ManualResetEvent _stopEvent;

        /// <summary>
        /// A device has connected; its tab can be built.
        /// </summary>
        public static event Action<DeviceBaseInfo> DeviceConnected;

        /// <summary>
        /// A device's data has loaded (its identity); CIPodManager holds its IPod.
        /// </summary>
        public static event Action<string> DeviceLoaded;

        /// <summary>
        /// A device has gone (its identity).
        /// </summary>
        public static event Action<string> DeviceRemoved;

        /// <summary>
        /// The device service could not start: the device folder is missing.
        /// </summary>
        public static event Action ServiceFailed;

        /// <summary>
        /// A device folder has no device.xml. A handler that leaves runHelperExe true lets a plain
        /// one be written.
        /// </summary>
        public static event NeedCreateXMLHandler NeedCreateXML;

        /// <summary>
        /// The folder watched for devices; read from the DeviceFolder setting unless set.
        /// </summary>
        public static string DeviceFolder
        {
            get
            {
                if (_deviceFolder == null)
                {
                    string setting = ConfigurationManager.AppSettings["DeviceFolder"];
                    if (!string.IsNullOrEmpty(setting))
                    {
                        _deviceFolder = Environment.ExpandEnvironmentVariables(setting);
                    }
                }
                return _deviceFolder;
            }
            set
            {
                _deviceFolder = value;
            }
        }

        /// <summary>
        /// The number of connected devices.
        /// </summary>
        public static int DeviceCount { get; set; }

        /// <summary>
        /// Starts the watcher thread, unless it runs already.
        /// </summary>
        public static void StartListeningForDeviceChanges()
        {
            lock (_locker)
            {
                if (_stopEvent == null)
                {
                    _stopEvent = new ManualResetEvent(false);
                    Thread thread = new Thread(new FolderWatcher(_stopEvent).Run);
                    thread.IsBackground = true;
                    thread.Name = "DeviceFolderWatcher";
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Ends the watcher thread after its current scan.
        /// </summary>
        public static void StopListeningForDeviceChanges()
        {
            lock (_locker)
            {
                if (_stopEvent != null)
                {
                    _stopEvent.Set();
                    _stopEvent = null;
                }
            }
        }

        /// <summary>
        /// One run of the watcher and what it has seen.
        /// </summary>
        private class FolderWatcher
        {
            private readonly ManualResetEvent _stopEvent;

            // Connected devices by folder.
            private readonly Dictionary<string, IPod> _devices = new Dictionary<string, IPod>();

            // Folders whose device.xml could not be read, with that file's write time.
            private readonly Dictionary<string, DateTime> _failed = new Dictionary<string, DateTime>();

            // Folders without a device.xml: seen on one scan, and already asked about.
            private readonly HashSet<string> _noXmlSeen = new HashSet<string>();
            private readonly HashSet<string> _noXmlAsked = new HashSet<string>();

            public FolderWatcher(ManualResetEvent stopEvent)
            {
                _stopEvent = stopEvent;
            }

            public void Run()
            {
                do
                {
                    string folder = DeviceFolder;
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    {
                        lock (_locker)
                        {
                            if (_stopEvent == Device._stopEvent)
                            {
                                Device._stopEvent = null;
                            }
                        }
                        Raise(() => ServiceFailed?.Invoke());
                        return;
                    }
                    try
                    {
                        Scan(folder);
                    }
                    catch (IOException ex)
                    {
                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    }
                }
                while (!_stopEvent.WaitOne(1000));
            }

            private void Scan(string root)
            {
                foreach (string folder in _devices.Keys.ToList())
                {
                    if (!File.Exists(Path.Combine(folder, IPod.DeviceXmlName)))
                    {
                        IPod ipod = _devices[folder];
                        _devices.Remove(folder);
                        // An ejected device was forgotten already.
                        if (!ipod.IsEjected)
                        {
                            Raise(() => DeviceRemoved?.Invoke(ipod.Identity));
                        }
                    }
                }

                // Every arrival is raised before any loading, as a device's database loads after
                // its arrival.
                List<string> loaded = new List<string>();
                string[] folders = Directory.GetDirectories(root);
                foreach (string folder in folders)
                {
                    string xmlFile = Path.Combine(folder, IPod.DeviceXmlName);
                    if (!File.Exists(xmlFile))
                    {
                        AskForXml(folder);
                        continue;
                    }
                    _noXmlSeen.Remove(folder);
                    _noXmlAsked.Remove(folder);
                    DateTime failedWriteTime;
                    if (_devices.ContainsKey(folder) || (_failed.TryGetValue(folder, out failedWriteTime) && failedWriteTime == File.GetLastWriteTimeUtc(xmlFile)))
                    {
                        continue;
                    }
                    string identity = Connect(folder, xmlFile);
                    if (identity != null)
                    {
                        loaded.Add(identity);
                    }
                }
                foreach (string identity in loaded)
                {
                    Raise(() => DeviceLoaded?.Invoke(identity));
                }

                _noXmlSeen.IntersectWith(folders);
                _noXmlAsked.IntersectWith(folders);
                foreach (string folder in _failed.Keys.Except(folders).ToList())
                {
                    _failed.Remove(folder);
                }
            }

            /// <summary>
            /// Connects a device folder and raises DeviceConnected; the device's identity, or null
            /// when its device.xml can't be read.
            /// </summary>
            private string Connect(string folder, string xmlFile)
            {
                IPod ipod;
                try
                {
                    ipod = new IPod(folder);
                    _failed.Remove(folder);
                }
                catch (Exception ex)
                {
                    // Retried when the file changes: it may still be being written.
                    _failed[folder] = File.GetLastWriteTimeUtc(xmlFile);
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    return null;
                }

                _devices[folder] = ipod;
                string identity = ipod.Identity;
                CIPodManager.getInstence().AddCIPod(identity, ipod);
                DeviceCount += 1;

                DeviceBaseInfo info = new DeviceBaseInfo();
                info.Devicename = ipod.DeviceInfo.DeviceName;
                info.Serialnumber = identity;
                info.Connecttype = ipod.PodConnectType == ConnetTypeEnum.Wifi ? ConnectType.Wifi : ConnectType.Usb;
                info.Devicetype = ipod.DeviceInfo.DeviceType;
                Raise(() => DeviceConnected?.Invoke(info));
                return identity;
            }

            private void AskForXml(string folder)
            {
                // A folder is asked about on its second scan without device.xml, so that a folder
                // being copied in gets its own file first; and only once.
                if (_noXmlAsked.Contains(folder) || _noXmlSeen.Add(folder))
                {
                    return;
                }
                _noXmlAsked.Add(folder);
                try
                {
                    bool runHelperExe = true;
                    NeedCreateXML?.Invoke(ref runHelperExe);
                    if (runHelperExe)
                    {
                        IPod.WritePlainDeviceXml(folder);
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }

            /// <summary>
            /// Raises an event; a handler's exception is logged so that the watcher keeps running.
            /// </summary>
            private static void Raise(Action raise)
            {
                try
                {
                    raise();
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }
        }
    }
}
