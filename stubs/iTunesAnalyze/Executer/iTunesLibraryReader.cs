// Stand-in for the media-library reader (iTunesAnalyze): reads the PC's library file.
using System;
using System.Collections.Generic;
using iTunesAnalyze.Entity;

namespace iTunesAnalyze.Executer
{
    /// <summary>
    /// Reads iTunes\iTunes Library.xml.
    /// </summary>
    public class iTunesLibraryReader
    {
        public List<iTunesTrack> ReadTracks()
        {
            throw new NotImplementedException();
        }
    }
}
