// Stand-in for the device library (ImobiePodLib): device notifications. A device is a subfolder
// holding a device.xml under the folder named by the DeviceFolder setting.
using System;

namespace ImobiePodLib
{
    /// <summary>
    /// Watches for devices and raises the connection events.
    /// </summary>
    public static class Device
    {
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
