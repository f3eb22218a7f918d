// Stand-in for the device library (ImobiePodLib): the playlists of a device.
using ImobiePodLib.Databinding;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// The type of IPod.Playlists.
    /// </summary>
    public class PlaylistList
    {
        public DataBoundList<Playlist> BindingList { get; set; }
    }
}
