using System.Collections.Generic;
using System.IO;
using iTunesAnalyze.Entity;
using TransferUI.DataAccess;
using Xunit;

namespace TransferUI.Tests
{
    /// <summary>
    /// The export wizard's copy to a PC folder.
    /// </summary>
    public class ExportToFolderTests
    {
        [Fact]
        public void CopiesTheTracksAndWritesOnePlaylistFile()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            try
            {
                string song = Path.Combine(root, "a.mp3");
                File.WriteAllText(song, "audio");
                iTunesLibrary library = new iTunesLibrary
                {
                    Tracks = new List<iTunesTrack> { new iTunesTrack { TrackId = 7, Name = "Song", Artist = "Band", Seconds = 200, Location = song } },
                    Playlists = new List<iTunesPlaylist> { new iTunesPlaylist { Name = "Mix", TrackIds = new List<int> { 7 } } }
                };
                TrackExporter exporter = TrackExporter.FromLibrary(library);
                string folder = Path.Combine(root, "out");

                int copied = exporter.ExportToFolder(exporter.Tracks, folder, exporter.Playlists);

                Assert.Equal(1, copied);
                Assert.Empty(exporter.FailedTracks);
                Assert.Equal("audio", File.ReadAllText(Path.Combine(folder, "Band - Song.mp3")));
                Assert.Equal(new[] { "#EXTM3U", "#EXTINF:200,Band - Song", "Band - Song.mp3" }, File.ReadAllLines(Path.Combine(folder, "Mix.m3u")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
