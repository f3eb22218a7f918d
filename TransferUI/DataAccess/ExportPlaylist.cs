using System.Collections.Generic;

namespace TransferUI.DataAccess
{
    /// <summary>
    /// One playlist the export wizard can export, with its exportable tracks in playlist order.
    /// </summary>
    public class ExportPlaylist
    {
        public string Name { get; set; }

        public List<ExportTrack> Tracks { get; set; }
    }
}
