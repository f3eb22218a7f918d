// Stand-in for the media-library reader (iTunesAnalyze): the PC's library as read.
using System.Collections.Generic;

namespace iTunesAnalyze.Entity
{
    /// <summary>
    /// The library: the version of the application that wrote it, its tracks and playlists.
    /// </summary>
    public class iTunesLibrary
    {
        public string ApplicationVersion { get; set; }

        public List<iTunesTrack> Tracks { get; set; }

        public List<iTunesPlaylist> Playlists { get; set; }
    }
}
