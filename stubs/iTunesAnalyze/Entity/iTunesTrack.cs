// Stand-in for the media-library reader (iTunesAnalyze): one track of the PC's library.
namespace iTunesAnalyze.Entity
{
    /// <summary>
    /// One track of the library.
    /// </summary>
    public class iTunesTrack
    {
        public string Name { get; set; }
    }
}
