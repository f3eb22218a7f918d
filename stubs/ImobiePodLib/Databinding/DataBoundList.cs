// Stand-in for the device library's bindable list (ImobiePodLib): a plain List<T>.
using System.Collections.Generic;

namespace ImobiePodLib.Databinding
{
    /// <summary>
    /// The list type the device library hands out for tracks and playlists.
    /// </summary>
    public class DataBoundList<T> : List<T>
    {
        public DataBoundList()
        {
        }

        public DataBoundList(IEnumerable<T> items) : base(items)
        {
        }
    }
}
