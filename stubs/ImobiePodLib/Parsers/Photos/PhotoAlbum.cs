// Stand-in for the device library (ImobiePodLib): a photo album of a device.
using System.Collections.Generic;

namespace ImobiePodLib.Parsers.Photos
{
    /// <summary>
    /// One photo album and its photos.
    /// </summary>
    public class PhotoAlbum
    {
        public string Name { get; set; }

        public List<Photo> Photos { get; set; }
    }

    /// <summary>
    /// One photo.
    /// </summary>
    public class Photo
    {
        public string File { get; set; }

        public long Bytes { get; set; }
    }
}
