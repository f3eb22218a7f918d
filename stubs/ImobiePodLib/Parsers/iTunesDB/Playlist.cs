// Stand-in for the device library (ImobiePodLib): one playlist of a device's music database, read
// from a Playlist element of device.xml.
using ImobiePodLib.Databinding;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// One playlist. Setting Name renames it on the device.
    /// </summary>
    public class Playlist
    {
        private string _name;

        public long Id { get; set; }

        /// <summary>
        /// The name; once the playlist belongs to a device, setting it rewrites device.xml.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (Owner != null)
                {
                    Owner.RenamePlaylist(Id, value);
                }
                _name = value;
            }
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

        /// <summary>
        /// The device the playlist was read from or created on.
        /// </summary>
        internal IPod Owner { get; set; }
    }
}
