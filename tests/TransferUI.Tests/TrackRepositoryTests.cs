/*
 * Builds each fake device as a device.xml under a temporary watched folder. The fixture points
 * Device.DeviceFolder there, starts the watcher and records the identities its DeviceLoaded and
 * DeviceRemoved events report. Connect writes a folder, moves it in and blocks until that identity
 * has loaded. The collection definition gives all "Devices" tests one fixture and runs them one
 * after another. TrackRepositoryTests then check category filtering, playlist order and
 * exclusions, a device without a music database, and removal.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.Exceptions;
using IPhoneConnector;
using TransferUI.DataAccess;
using TransferUI.Utilities;
using Xunit;

namespace TransferUI.Tests
{
    /// <summary>
    /// A watched device folder in a temporary directory; devices are connected as a device is.
    /// </summary>
    public sealed class DeviceFolderFixture : IDisposable
    {
        /// <summary>
        /// A new Guid in "N" format makes Root unique per fixture run.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "TransferUITests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The event handlers fill these maps and the test thread polls them. Only the presence of
        /// a key matters; the bool value is never read.
        /// </summary>
        public readonly ConcurrentDictionary<string, bool> Loaded = new ConcurrentDictionary<string, bool>();
        public readonly ConcurrentDictionary<string, bool> Removed = new ConcurrentDictionary<string, bool>();

        public DeviceFolderFixture()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Devices"));
            // The folder is set and both handlers attached before listening starts, so the first
            // device's events are not missed.
            Device.DeviceFolder = Path.Combine(Root, "Devices");
            Device.DeviceLoaded += OnLoaded;
            Device.DeviceRemoved += OnRemoved;
            Device.StartListeningForDeviceChanges();
        }

        /// <summary>
        /// Writes a device folder beside the watched folder, moves it in whole and waits for its
        /// DeviceLoaded. Returns the identity.
        /// </summary>
        public string Connect(string serial, string body, string connect = "Usb")
        {
            // The folder is staged under Root, beside the watched folder, so device.xml is already
            // complete when the whole folder appears.
            string staging = Path.Combine(Root, serial);
            Directory.CreateDirectory(staging);
            // The serial is both Name and SerialNumber. Body is placed inside Device as its
            // tracks, playlists or apps.
            File.WriteAllText(Path.Combine(staging, "device.xml"), string.Format(
                "<Device Name='{0}' SerialNumber='{0}' Type='iPhone' Version='6.1' Connect='{1}'>{2}</Device>", serial, connect, body));
            Directory.Move(staging, Path.Combine(Device.DeviceFolder, serial));
            // A Wifi device is waited for under the serial plus DeviceBaseInfo.WIFI; a Usb device
            // is waited for under the serial alone.
            string identity = connect == "Wifi" ? serial + DeviceBaseInfo.WIFI : serial;
            // Fails the test when no DeviceLoaded arrives for this identity within WaitFor's
            // limit.
            Assert.True(WaitFor(Loaded, identity), "DeviceLoaded " + identity);
            return identity;
        }

        public static bool WaitFor(ConcurrentDictionary<string, bool> seen, string identity)
        {
            // Polls every 50 ms for up to 15 seconds. The final check counts a key that arrives
            // during the last sleep and returns false on timeout.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!seen.ContainsKey(identity) && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            return seen.ContainsKey(identity);
        }

        private void OnLoaded(string identity)
        {
            // A repeated event for the same identity only overwrites the entry.
            Loaded[identity] = true;
        }

        private void OnRemoved(string identity)
        {
            Removed[identity] = true;
        }

        public void Dispose()
        {
            // Listening stops and the handlers are detached before Root, and every device folder
            // under it, is deleted recursively.
            Device.StopListeningForDeviceChanges();
            Device.DeviceLoaded -= OnLoaded;
            Device.DeviceRemoved -= OnRemoved;
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The tests that share the watched device folder; they run one after another.
    /// </summary>
    [CollectionDefinition("Devices")]
    public class DevicesCollection : ICollectionFixture<DeviceFolderFixture>
    {
    }

    /// <summary>
    /// TrackRepository over devices found by the device folder watcher, as the program uses it.
    /// </summary>
    [Collection("Devices")]
    public class TrackRepositoryTests
    {
        private readonly DeviceFolderFixture _devices;

        public TrackRepositoryTests(DeviceFolderFixture devices)
        {
            _devices = devices;
        }

        /// <summary>
        /// The media type is also used as the Title, so tests identify tracks by type. For example,
        /// Track(3, "TvShow|VideoMusic") gives that string as both attributes.
        /// </summary>
        public static string Track(int id, string mediaType)
        {
            return string.Format("<Track Id='{0}' Title='{1}' MediaType='{1}'/>", id, mediaType);
        }

        /// <summary>
        /// Flags are inserted raw as attributes. Each item becomes an Item element; with no items
        /// the Playlist element is empty.
        /// </summary>
        private static string Playlist(int id, string name, string flags, params int[] items)
        {
            return string.Format("<Playlist Id='{0}' Name='{1}' {2}>{3}</Playlist>", id, name, flags,
                string.Concat(items.Select(i => string.Format("<Item Track='{0}'/>", i))));
        }

        [Fact]
        public void EachCategoryGetsItsTracksAndNoOther()
        {
            // Each category is paired with the space-separated titles, which are also the media
            // types, that it alone should list.
            var expected = new[]
            {
                Tuple.Create(LeftTreeNodesEnum.Category_Music, "Audio AudioVideo"),
                Tuple.Create(LeftTreeNodesEnum.Category_Movies, "Video"),
                Tuple.Create(LeftTreeNodesEnum.Category_TVShow, "TvShow TvShow|VideoMusic"),
                Tuple.Create(LeftTreeNodesEnum.Category_MusicVideo, "VideoMusic"),
                Tuple.Create(LeftTreeNodesEnum.Category_PodCasts, "Podcast Podcast|Video"),
                Tuple.Create(LeftTreeNodesEnum.Category_iTunesU, "iTunesU iTunesU|Audio iTunesU|Video"),
                Tuple.Create(LeftTreeNodesEnum.Category_Audiobook, "Audiobook"),
                Tuple.Create(LeftTreeNodesEnum.Category_Ringtone, "Tone"),
                Tuple.Create(LeftTreeNodesEnum.Category_iBooks, "EBook PdfBook"),
            };
            // Audio|Podcast is a combination no category lists.
            string[] types = string.Join(" ", expected.Select(e => e.Item2)).Split(' ').Concat(new[] { "Audio|Podcast" }).ToArray();
            // The 15 listed types plus Audio|Podcast give 16 tracks, with ids 1 to 16 in order.
            string identity = _devices.Connect("CATEGORIES", string.Concat(types.Select((t, i) => Track(i + 1, t))));

            TrackRepository repository = TrackRepository.CreateInstence();
            foreach (var category in expected)
            {
                repository.QueryMediaOrPlayList(identity, category.Item1, false);
                // Both sides are sorted, so only the set of titles is compared, not the order.
                Assert.Equal(category.Item2.Split(' ').OrderBy(t => t), repository.TrackEnittyList.Select(t => t.Title).OrderBy(t => t));
            }

            var previous = repository.TrackEnittyList;
            // Querying an unknown identity is expected to leave TrackEnittyList as the very same
            // instance.
            repository.QueryMediaOrPlayList("NO-SUCH-DEVICE", LeftTreeNodesEnum.Category_Music, false);
            Assert.Same(previous, repository.TrackEnittyList);
        }

        [Fact]
        public void PlaylistsPutMasterAndSmartFirstAndLeaveOutSpecialKindsAndBooks()
        {
            // Tracks 2 to 4 (Tone, EBook, PdfBook) are expected to be dropped from Regular1.
            // Playlists 15 to 18 carry special-kind flags and are expected to be absent.
            string body = Track(1, "Audio") + Track(2, "Tone") + Track(3, "EBook") + Track(4, "PdfBook") + Track(5, "Video")
                + Playlist(10, "Regular1", "", 1, 2, 3, 4, 5) + Playlist(11, "Smart1", "Smart='true'")
                + Playlist(12, "Master", "Master='true'", 1, 2, 3, 4, 5) + Playlist(13, "Regular2", "")
                + Playlist(14, "Smart2", "Smart='true'") + Playlist(15, "Podcasts", "Podcast='true'")
                + Playlist(16, "Audiobooks", "Audiobook='true'") + Playlist(17, "iTunesU", "iTunesU='true'")
                + Playlist(18, "Memos", "VoiceMemo='true'");
            string identity = _devices.Connect("PLAYLISTS", body);

            TrackRepository repository = TrackRepository.CreateInstence();
            repository.QueryMediaOrPlayList(identity, LeftTreeNodesEnum.Category_Playlist, true);
            // Expected order: Master first, then the smart lists in document order, then the
            // regular ones in document order.
            Assert.Equal(new[] { "Master", "Smart1", "Smart2", "Regular1", "Regular2" }, repository.PlayEntityList.Select(p => p.Name));
            Assert.Equal(new[] { "Audio", "Video" }, repository.GetPlayListMediaData(10).Select(t => t.Title));
        }

        [Fact]
        public void DeviceWithoutMusicDatabaseThrowsOnWait()
        {
            // A Wifi device whose body has only an App and no tracks or playlists.
            string identity = _devices.Connect("NODATABASE", "<App Name='Notes'/>", "Wifi");

            // WaitForMusicDBReady is expected to throw this library exception and report the
            // missing database by MessageId.
            var ex = Assert.Throws<BaseImobieTransLibException>(() => CIPodManager.getInstence().GetCIPodByKey(identity).WaitForMusicDBReady());
            Assert.Equal("MSG_COM_Device_Database_Not_Exist", ex.MessageId);
        }

        [Fact]
        public void RemovingTheDeviceFolderRaisesDeviceRemoved()
        {
            string identity = _devices.Connect("REMOVED", Track(1, "Audio"));

            // Deleting the device's folder should raise DeviceRemoved under the same identity that
            // Connect returned.
            Directory.Delete(Path.Combine(Device.DeviceFolder, "REMOVED"), true);
            Assert.True(DeviceFolderFixture.WaitFor(_devices.Removed, identity));
        }
    }
}
