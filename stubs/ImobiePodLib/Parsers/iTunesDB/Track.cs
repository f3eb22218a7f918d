// Stand-in for the device library (ImobiePodLib): one track of a device's music database, read
// from a Track element of device.xml.
using System;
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

        /// <summary>
        /// The size in bytes (the Bytes attribute).
        /// </summary>
        public IPodTrackSize FileSize { get; set; }

        public int PlayCount { get; set; }

        public int Rating { get; set; }

        /// <summary>
        /// The track's file, relative to the device folder.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Reads a MediaType attribute: enum names joined by "|"; empty is AudioVideo (0).
        /// </summary>
        internal static MediaType ParseMediaType(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return MediaType.AudioVideo;
            }
            return (MediaType)Enum.Parse(typeof(MediaType), text.Replace('|', ','));
        }

        /// <summary>
        /// Writes a MediaType attribute: enum names joined by "|".
        /// </summary>
        internal static string FormatMediaType(MediaType mediaType)
        {
            return mediaType.ToString().Replace(", ", "|");
        }
    }
}
