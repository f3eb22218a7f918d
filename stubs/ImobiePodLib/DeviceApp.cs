// Stand-in for the device library (ImobiePodLib): an app installed on a device.
namespace ImobiePodLib
{
    /// <summary>
    /// One installed app.
    /// </summary>
    public class DeviceApp
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public long Bytes { get; set; }
    }
}
