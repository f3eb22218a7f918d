// Stand-in for the media-library reader (iTunesAnalyze): the kind of a library track.
namespace iTunesAnalyze.Entity
{
    /// <summary>
    /// The kind of a library track.
    /// </summary>
    public enum iTunesMediaKind
    {
        Music,
        Movie,
        TVShow,
        Podcast,
        iTunesU,
        Audiobook,
        MusicVideo
    }
}
