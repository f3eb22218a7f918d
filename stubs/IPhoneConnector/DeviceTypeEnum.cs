// Stand-in for the connection library (IPhoneConnector): the device family.
namespace IPhoneConnector
{
    /// <summary>
    /// The device family.
    /// </summary>
    public enum DeviceTypeEnum
    {
        iPhone,
        iTouch,
        iPad,
        iPod
    }
}
