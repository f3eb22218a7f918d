// Stand-in for the device library (ImobiePodLib): one playlist of a device's music database.
using System;
using ImobiePodLib.Databinding;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// One playlist. Setting Name renames it on the device.
    /// </summary>
    public class Playlist
    {
        public long Id { get; set; }

        public string Name
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool IsMaster { get; set; }

        public bool IsSmartPlaylist { get; set; }

        public bool IsPodcastPlaylist { get; set; }

        public bool IsAudiobookPlaylist { get; set; }

        public bool IsiTunesUPlaylist { get; set; }

        public bool IsVoiceMemoPlaylist { get; set; }

        public bool IsPurchases { get; set; }

        /// <summary>
        /// A playlist the user made: not the master, not smart and of no special kind.
        /// </summary>
        public bool IsUserDefinedPlaylist
        {
            get { return !IsMaster && !IsSmartPlaylist && !IsPodcastPlaylist && !IsAudiobookPlaylist && !IsiTunesUPlaylist && !IsVoiceMemoPlaylist && !IsPurchases; }
        }

        /// <summary>
        /// The raw kind byte.
        /// </summary>
        public int DistinguishedKind { get; set; }

        public DataBoundList<Track> BindingTrackList { get; set; }
    }
}
