// Stand-in for the device library (ImobiePodLib): the tracks of a device.
using ImobiePodLib.Databinding;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// The type of IPod.Tracks.
    /// </summary>
    public class TrackList
    {
        public DataBoundList<Track> BindingList { get; set; }
    }
}
