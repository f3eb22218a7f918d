// Stand-in for the media-library reader (iTunesAnalyze): one playlist of the PC's library.
using System.Collections.Generic;

namespace iTunesAnalyze.Entity
{
    /// <summary>
    /// One playlist of the library.
    /// </summary>
    public class iTunesPlaylist
    {
        public string Name { get; set; }

        public List<int> TrackIds { get; set; }
    }
}
