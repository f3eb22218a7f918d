/*
 * Two tests of the export wizard's copying, both on the shared watched device folder. The first
 * exports a device's tracks and playlists to a PC folder and checks the file names, the .m3u
 * contents and the reported failure. The second exports one library track onto a connected device
 * and checks that its kind, play count, rating and file arrive.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ImobiePodLib;
using ImobiePodLib.CPod;
using iTunesAnalyze.Entity;
using TransferUI.DataAccess;
using Xunit;

namespace TransferUI.Tests
{
    /// <summary>
    /// The export wizard's copying, from a device or the library, to a PC folder or a device.
    /// </summary>
    [Collection("Devices")]
    public class TrackExporterTests
    {
        private readonly DeviceFolderFixture _devices;

        public TrackExporterTests(DeviceFolderFixture devices)
        {
            _devices = devices;
        }

        [Fact]
        public void DeviceMusicIsCopiedToAFolderWithItsPlaylistAndAMissingFileIsReported()
        {
            // Track 2 names a file that is never written, so it is the one expected to fail.
            // Playlist 9 is marked Master and is expected to get no .m3u.
            string identity = _devices.Connect("EXPORTSRC",
                "<Track Id='1' Title='Song' Artist='Band' MediaType='Audio' Seconds='200' File='Music/a.mp3'/>"
                + "<Track Id='2' Title='Gone' Artist='Band' MediaType='Audio' File='Music/gone.mp3'/>"
                + "<Playlist Id='9' Name='All' Master='true'><Item Track='1'/><Item Track='2'/></Playlist>"
                + "<Playlist Id='10' Name='Mix'><Item Track='1'/><Item Track='2'/></Playlist>");
            // Only track 1's file, Music/a.mp3, is created under the device's folder.
            Directory.CreateDirectory(Path.Combine(Device.DeviceFolder, "EXPORTSRC", "Music"));
            File.WriteAllText(Path.Combine(Device.DeviceFolder, "EXPORTSRC", "Music", "a.mp3"), "audio");
            TrackExporter exporter = TrackExporter.FromDevice(CIPodManager.getInstence().GetCIPodByKey(identity));
            string folder = Path.Combine(_devices.Root, "out");

            // The return value is the number of files actually copied: 1 of the 2 tracks here.
            int copied = exporter.ExportToFolder(exporter.Tracks, folder, exporter.Playlists);

            Assert.Equal(1, copied);
            Assert.Equal(new[] { "Band - Gone" }, exporter.FailedTracks);
            Assert.Equal("audio", File.ReadAllText(Path.Combine(folder, "Band - Song.mp3")));
            // The playlist is expected as a header, an EXTINF line with Seconds 200 and "Artist -
            // Title", then the relative file name. The failed track is left out.
            Assert.Equal(new[] { "#EXTM3U", "#EXTINF:200,Band - Song", "Band - Song.mp3" }, File.ReadAllLines(Path.Combine(folder, "Mix.m3u")));
            Assert.False(File.Exists(Path.Combine(folder, "All.m3u")));
        }

        [Fact]
        public void LibraryTracksGoOntoADeviceWithTheirPlayCounts()
        {
            // The file is .m4v and the track's Kind is MusicVideo; the device track is expected to
            // have MediaType VideoMusic.
            string song = Path.Combine(_devices.Root, "b.m4v");
            File.WriteAllText(song, "video");
            iTunesLibrary library = new iTunesLibrary
            {
                Tracks = new List<iTunesTrack> { new iTunesTrack { TrackId = 7, Name = "Clip", Kind = iTunesMediaKind.MusicVideo, PlayCount = 3, Rating = 80, Location = song } },
                Playlists = new List<iTunesPlaylist>()
            };
            // The target device is given one audio track.
            IPod target = CIPodManager.getInstence().GetCIPodByKey(_devices.Connect("EXPORTDST", TrackRepositoryTests.Track(1, "Audio")));
            TrackExporter exporter = TrackExporter.FromLibrary(library);

            Assert.Equal(1, exporter.ExportToDevice(exporter.Tracks, target, true));

            // The device is re-read so that the newly added track shows in Tracks.
            target.RefreshMusic();
            var added = target.Tracks.BindingList.Single(t => t.Title == "Clip");
            Assert.Equal(ImobiePodLib.Parsers.iTunesDB.MediaType.VideoMusic, added.MediaType);
            Assert.Equal(3, added.PlayCount);
            Assert.Equal(80, added.Rating);
            // added.File is relative to the device's folder; the content "video" shows that the
            // source file was copied.
            Assert.Equal("video", File.ReadAllText(Path.Combine(Device.DeviceFolder, "EXPORTDST", added.File)));
        }
    }
}
