// Stand-in for the device library (ImobiePodLib): the physical connection of a device.
namespace ImobiePodLib
{
    /// <summary>
    /// How a device is physically attached.
    /// </summary>
    public enum ConnetTypeEnum
    {
        Usb,
        Wifi,
        CameraKit
    }
}
