// Stand-in for the connection library (IPhoneConnector): a device that has just connected.
namespace IPhoneConnector
{
    /// <summary>
    /// Describes a device that has just connected. Serialnumber is its identity; a Wi-Fi
    /// connection's identity is the serial with WIFI appended.
    /// </summary>
    public class DeviceBaseInfo
    {
        /// <summary>
        /// The suffix that turns a serial into the Wi-Fi identity.
        /// </summary>
        public const string WIFI = "_WIFI";

        public string Devicename { get; set; }

        public string Serialnumber { get; set; }

        public ConnectType Connecttype { get; set; }

        public DeviceTypeEnum Devicetype { get; set; }
    }
}
