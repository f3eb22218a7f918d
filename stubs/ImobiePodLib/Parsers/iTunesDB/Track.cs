// Stand-in for the device library (ImobiePodLib): one track of a device's music database.
using ImobiePodLib.DataTypes;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// One track of the database.
    /// </summary>
    public class Track
    {
        public long Id { get; set; }

        public string Title { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public MediaType MediaType { get; set; }

        /// <summary>
        /// True when the track's kind includes video.
        /// </summary>
        public bool IsVideo
        {
            get { return (MediaType & MediaType.Video) == MediaType.Video; }
        }

        public long Seconds { get; set; }

        public IPodTrackSize FileSize { get; set; }

        public int PlayCount { get; set; }

        public int Rating { get; set; }

        /// <summary>
        /// The track's file, relative to the device folder.
        /// </summary>
        public string File { get; set; }
    }
}
