using ImobiePodLib.Parsers.iTunesDB;
using TransferUI.Utilities;

namespace TransferUI.DataAccess
{
    /// <summary>
    /// One track the export wizard can export: a device track, or a library track and its file.
    /// </summary>
    public class ExportTrack
    {
        public string Title { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        /// <summary>
        /// The menu category the track is listed under.
        /// </summary>
        public LeftTreeNodesEnum Category { get; set; }

        public MediaType MediaType { get; set; }

        public long Seconds { get; set; }

        public int PlayCount { get; set; }

        public int Rating { get; set; }

        /// <summary>
        /// The device track, or null for a library track.
        /// </summary>
        public Track DeviceTrack { get; set; }

        /// <summary>
        /// The library track's file on the PC, or the device track's file relative to the device.
        /// </summary>
        public string SourceFile { get; set; }
    }
}
