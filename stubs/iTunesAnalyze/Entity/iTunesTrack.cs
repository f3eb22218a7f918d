// Stand-in for the media-library reader (iTunesAnalyze): one track of the PC's library.
namespace iTunesAnalyze.Entity
{
    /// <summary>
    /// One track of the library.
    /// </summary>
    public class iTunesTrack
    {
        public int TrackId { get; set; }

        public string Name { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public iTunesMediaKind Kind { get; set; }

        /// <summary>
        /// The length in seconds.
        /// </summary>
        public long Seconds { get; set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public long Size { get; set; }

        public int PlayCount { get; set; }

        public int Rating { get; set; }

        /// <summary>
        /// The track's file on the PC.
        /// </summary>
        public string Location { get; set; }
    }
}
