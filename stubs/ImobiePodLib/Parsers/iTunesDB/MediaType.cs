// Stand-in for the device library (ImobiePodLib): the kind of a track.
using System;

namespace ImobiePodLib.Parsers.iTunesDB
{
    /// <summary>
    /// The kind of a track, as flags. The second group are other names for the same values.
    /// </summary>
    [Flags]
    public enum MediaType
    {
        AudioVideo = 0,
        Audio = 0x1,
        Video = 0x2,
        Podcast = 0x4,
        Audiobook = 0x8,
        VideoMusic = 0x20,
        TvShow = 0x40,
        Tone = 0x4000,
        iTunesU = 0x10000,
        EBook = 0x20000,
        PdfBook = 0x40000,

        Movie = Video,
        TVShow = TvShow,
        TVShowAlt = TvShow | VideoMusic,
        MusicVideo = VideoMusic,
        VideoPodcast = Podcast | Video,
        iTunesUAlt = iTunesU | Audio,
        iTunesUVideo = iTunesU | Video,
        Ringtone = Tone,
        ePub = EBook,
        Pdf = PdfBook
    }
}
