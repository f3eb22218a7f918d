using System;
using ImobiePodLib.Parsers.iTunesDB;

namespace TransferUI.Model.Entity
{
    /// <summary>
    /// One device track, as the lists show it.
    /// </summary>
    public class TrackEntity
    {
        public TrackEntity(Track track)
        {
            throw new NotImplementedException();
        }
    }
}
