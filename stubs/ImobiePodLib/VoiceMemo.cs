// Stand-in for the device library (ImobiePodLib): a voice memo on a device.
namespace ImobiePodLib
{
    /// <summary>
    /// One voice memo.
    /// </summary>
    public class VoiceMemo
    {
        public string Name { get; set; }

        public double Seconds { get; set; }

        public long Bytes { get; set; }

        /// <summary>
        /// The memo's file, relative to the device folder.
        /// </summary>
        public string File { get; set; }
    }
}
