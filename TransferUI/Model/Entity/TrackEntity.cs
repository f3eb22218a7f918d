/*
 * Wraps one device Track for the lists. Each property has only a getter, and each read goes to the
 * wrapped Track, so no value is stored separately at construction.
 */
using ImobiePodLib.DataTypes;
using ImobiePodLib.Parsers.iTunesDB;

namespace TransferUI.Model.Entity
{
    /// <summary>
    /// One device track, as the lists show it. Every property reads the wrapped Track.
    /// </summary>
    public class TrackEntity
    {
        /// <summary>
        /// The track must not be null: nothing here checks it, and every getter dereferences it.
        /// </summary>
        public TrackEntity(Track track)
        {
            Track = track;
        }

        /// <summary>
        /// The wrapped device track.
        /// </summary>
        public Track Track { get; private set; }

        /// <summary>
        /// TrackExporter.FromDevice keys on Id to match playlist items to listed tracks.
        /// </summary>
        public long Id
        {
            get { return Track.Id; }
        }

        public string Title
        {
            get { return Track.Title; }
        }

        public string Artist
        {
            get { return Track.Artist; }
        }

        public string Album
        {
            get { return Track.Album; }
        }

        public MediaType MediaType
        {
            get { return Track.MediaType; }
        }

        public long Seconds
        {
            get { return Track.Seconds; }
        }

        public IPodTrackSize FileSize
        {
            get { return Track.FileSize; }
        }

        /// <summary>
        /// ExportToDevice copies PlayCount and Rating only when withPlayCounts is set.
        /// </summary>
        public int PlayCount
        {
            get { return Track.PlayCount; }
        }

        public int Rating
        {
            get { return Track.Rating; }
        }
    }
}
