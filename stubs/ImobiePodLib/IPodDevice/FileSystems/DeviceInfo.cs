// Stand-in for the device library (ImobiePodLib): a connected device's properties.
using IPhoneConnector;

namespace ImobiePodLib.IPodDevice.FileSystems
{
    /// <summary>
    /// A connected device's properties, read from its device.xml.
    /// </summary>
    public class DeviceInfo
    {
        public string DeviceName { get; set; }

        public DeviceTypeEnum DeviceType { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The battery percentage.
        /// </summary>
        public int CurrentCapacity { get; set; }

        public string Version { get; set; }

        public bool IsAirSync { get; set; }

        public bool IsIosDevice { get; set; }

        public bool IsSupportVideo { get; set; }

        public bool IsSupportiPodcast { get; set; }

        public bool IsSupportiTunesU { get; set; }

        public bool IsSupportRingtone { get; set; }
    }
}
