// Stand-in for the device library (ImobiePodLib): a device's Wi-Fi settings.
using System;

namespace ImobiePodLib.ConfigerPlists
{
    /// <summary>
    /// A device's Wi-Fi settings. A null device gives all false.
    /// </summary>
    public class WifiConfigPlist
    {
        public WifiConfigPlist(IPod ipod)
        {
            throw new NotImplementedException();
        }

        public bool EnableWifi { get; private set; }

        public bool EnableSwitchWifiToUSB { get; private set; }

        public bool EnableSwitchUSBToWifi { get; private set; }
    }
}
