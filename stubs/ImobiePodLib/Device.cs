// Stand-in for the device library (ImobiePodLib): device notifications. A device is a subfolder
// holding a device.xml under the folder named by the DeviceFolder setting.
using System;
using IPhoneConnector;

namespace ImobiePodLib
{
    /// <summary>
    /// Answers whether the helper that creates a device's XML files may run.
    /// </summary>
    public delegate void NeedCreateXMLHandler(ref bool runHelperExe);

    /// <summary>
    /// Watches for devices and raises the connection events.
    /// </summary>
    public static class Device
    {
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
        /// The device service could not start.
        /// </summary>
        public static event Action ServiceFailed;

        /// <summary>
        /// A device needs its XML files created.
        /// </summary>
        public static event NeedCreateXMLHandler NeedCreateXML;

        /// <summary>
        /// The folder watched for devices; read from the DeviceFolder setting unless set.
        /// </summary>
        public static string DeviceFolder { get; set; }

        /// <summary>
        /// The number of connected devices.
        /// </summary>
        public static int DeviceCount { get; set; }

        public static void StartListeningForDeviceChanges()
        {
            throw new NotImplementedException();
        }

        public static void StopListeningForDeviceChanges()
        {
            throw new NotImplementedException();
        }
    }
}
