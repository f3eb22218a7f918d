// Stand-in for the connection library (IPhoneConnector): how a device is connected.
namespace IPhoneConnector
{
    /// <summary>
    /// How a device is connected.
    /// </summary>
    public enum ConnectType
    {
        Usb,
        Wifi
    }
}
