// Stand-in for the device library (ImobiePodLib): the size of a track.
namespace ImobiePodLib.DataTypes
{
    /// <summary>
    /// A track's size in bytes.
    /// </summary>
    public class IPodTrackSize
    {
        public IPodTrackSize(long byteCount)
        {
            ByteCount = byteCount;
        }

        public long ByteCount { get; private set; }
    }
}
