// Stand-in for the device library (ImobiePodLib): a device's Wi-Fi settings, read from the
// EnableWifi, SwitchWifiToUSB and SwitchUSBToWifi attributes of its device.xml instead of the
// device's configuration file.
namespace ImobiePodLib.ConfigerPlists
{
    /// <summary>
    /// A device's Wi-Fi settings. A null device gives all false.
    /// </summary>
    public class WifiConfigPlist
    {
        public WifiConfigPlist(IPod ipod)
        {
            if (ipod != null)
            {
                EnableWifi = ipod.ReadDeviceFlag("EnableWifi");
                EnableSwitchWifiToUSB = ipod.ReadDeviceFlag("SwitchWifiToUSB");
                EnableSwitchUSBToWifi = ipod.ReadDeviceFlag("SwitchUSBToWifi");
            }
        }

        public bool EnableWifi { get; private set; }

        public bool EnableSwitchWifiToUSB { get; private set; }

        public bool EnableSwitchUSBToWifi { get; private set; }
    }
}
