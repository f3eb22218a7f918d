// Stand-in for the tools library (ToolsHelper): the per-device registration ini file.
using System;

namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// Records devices in the registration ini file.
    /// </summary>
    public class DeviceRegInfo
    {
        private static readonly DeviceRegInfo _instence = new DeviceRegInfo();

        public static DeviceRegInfo getInstence()
        {
            return _instence;
        }

        public object GetDeviceRegIniInfoByKey(string deviceSerial, bool flag)
        {
            throw new NotImplementedException();
        }
    }
}
