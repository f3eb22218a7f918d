// Stand-in for the device library (ImobiePodLib): one connected device. Instead of reading the
// device's databases over USB, it reads and writes the device.xml of the device's folder under
// the DeviceFolder setting; a track's file is a file in that folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ImobiePodLib.DataTypes;
using ImobiePodLib.Databinding;
using ImobiePodLib.Exceptions;
using ImobiePodLib.IPodDevice.FileSystems;
using ImobiePodLib.Parsers.iTunesDB;
using ImobiePodLib.Parsers.Photos;
using IPhoneConnector;

namespace ImobiePodLib
{
    /// <summary>
    /// One connected device and its parsed databases.
    /// </summary>
    public class IPod
    {
        internal const string DeviceXmlName = "device.xml";

        // Guards the document and the lists against a re-read during a write.
        private readonly object _locker = new object();

        private readonly string _folder;

        private XDocument _document;

        private TrackList _tracks;

        private PlaylistList _playlists;

        private DeviceInfo _deviceInfo;

        private ConnetTypeEnum _podConnectType;

        private List<DeviceApp> _applications;

        private List<PhotoAlbum> _photoAlbums;

        private List<VoiceMemo> _voiceMemos;

        private bool _hasMusicDB;

        /// <summary>
        /// Reads the device.xml of a device folder.
        /// </summary>
        internal IPod(string folder)
        {
            _folder = folder;
            Load();
        }

        public TrackList Tracks
        {
            get { return _tracks; }
        }

        public PlaylistList Playlists
        {
            get { return _playlists; }
        }

        public DeviceInfo DeviceInfo
        {
            get { return _deviceInfo; }
        }

        public ConnetTypeEnum PodConnectType
        {
            get { return _podConnectType; }
        }

        /// <summary>
        /// The installed apps.
        /// </summary>
        public List<DeviceApp> Applications
        {
            get { return _applications; }
        }

        /// <summary>
        /// The photo albums.
        /// </summary>
        public List<PhotoAlbum> PhotoAlbums
        {
            get { return _photoAlbums; }
        }

        /// <summary>
        /// The voice memos.
        /// </summary>
        public List<VoiceMemo> VoiceMemos
        {
            get { return _voiceMemos; }
        }

        public bool UIDisplay { get; set; }

        /// <summary>
        /// The device's folder; the File attributes of its media are relative to it.
        /// </summary>
        public string FolderPath
        {
            get { return _folder; }
        }

        /// <summary>
        /// True from RefreshMusic or RefreshMusicWithAirSync until EndSync.
        /// </summary>
        public bool IsSyncing { get; private set; }

        /// <summary>
        /// True once CreateIOS5Service has started the sync service.
        /// </summary>
        public bool IsIOS5ServiceRunning { get; private set; }

        /// <summary>
        /// The key of CIPodManager: the serial, plus DeviceBaseInfo.WIFI over Wi-Fi.
        /// </summary>
        internal string Identity
        {
            get { return _podConnectType == ConnetTypeEnum.Wifi ? _deviceInfo.SerialNumber + DeviceBaseInfo.WIFI : _deviceInfo.SerialNumber; }
        }

        /// <summary>
        /// Set by Eject: the folder watcher forgets the device until its folder goes and comes back.
        /// </summary>
        internal bool IsEjected { get; private set; }

        /// <summary>
        /// Re-reads device.xml and starts a sync.
        /// </summary>
        public void RefreshMusic()
        {
            Load();
            IsSyncing = true;
        }

        /// <summary>
        /// Re-reads device.xml and starts a sync; over Wi-Fi the same file is read.
        /// </summary>
        public void RefreshMusicWithAirSync()
        {
            Load();
            IsSyncing = true;
        }

        public void EndSync()
        {
            IsSyncing = false;
        }

        /// <summary>
        /// The file is read on connection; throws when it holds no Track and no Playlist.
        /// </summary>
        public void WaitForMusicDBReady()
        {
            if (!_hasMusicDB)
            {
                throw new BaseImobieTransLibException("MSG_COM_Device_Database_Not_Exist");
            }
        }

        /// <summary>
        /// Writes the EnableWifi attribute.
        /// </summary>
        public void EnableWifi(bool enable)
        {
            lock (_locker)
            {
                _document.Root.SetAttributeValue("EnableWifi", enable ? "true" : "false");
                Save();
            }
        }

        public void CreateIOS5Service()
        {
            IsIOS5ServiceRunning = true;
        }

        public void Eject()
        {
            IsEjected = true;
        }

        /// <summary>
        /// Copies a file onto the device and adds it as a track described by info (title, artist,
        /// album, kind, seconds, bytes, play count, rating). Returns the new track.
        /// </summary>
        public Track AddTrack(string sourceFile, Track info)
        {
            lock (_locker)
            {
                long id = _document.Root.Elements("Track").Select(e => Number(e, "Id")).DefaultIfEmpty(0).Max() + 1;
                string file = "Music/" + id + "_" + Path.GetFileName(sourceFile);
                Directory.CreateDirectory(Path.Combine(_folder, "Music"));
                File.Copy(sourceFile, FullPath(file));

                Track track = new Track();
                track.Id = id;
                track.Title = info.Title;
                track.Artist = info.Artist;
                track.Album = info.Album;
                track.MediaType = info.MediaType;
                track.Seconds = info.Seconds;
                track.FileSize = info.FileSize != null ? info.FileSize : new IPodTrackSize(new FileInfo(sourceFile).Length);
                track.PlayCount = info.PlayCount;
                track.Rating = info.Rating;
                track.File = file;

                _document.Root.Add(new XElement("Track",
                    new XAttribute("Id", id),
                    new XAttribute("Title", track.Title ?? ""),
                    new XAttribute("Artist", track.Artist ?? ""),
                    new XAttribute("Album", track.Album ?? ""),
                    new XAttribute("MediaType", Track.FormatMediaType(track.MediaType)),
                    new XAttribute("Seconds", track.Seconds),
                    new XAttribute("Bytes", track.FileSize.ByteCount),
                    new XAttribute("PlayCount", track.PlayCount),
                    new XAttribute("Rating", track.Rating),
                    new XAttribute("File", file)));
                _tracks.BindingList.Add(track);

                // The master playlist holds every track.
                Playlist master = _playlists.BindingList.Find(p => p.IsMaster);
                if (master != null)
                {
                    PlaylistElement(master.Id).Add(new XElement("Item", new XAttribute("Track", id)));
                    master.BindingTrackList.Add(track);
                }
                _hasMusicDB = true;
                Save();
                return track;
            }
        }

        /// <summary>
        /// Copies a track's file off the device, replacing the destination.
        /// </summary>
        public void CopyTrackFile(Track track, string destinationFile)
        {
            File.Copy(FullPath(track.File), destinationFile, true);
        }

        /// <summary>
        /// Creates an empty regular playlist on the device.
        /// </summary>
        public Playlist CreatePlaylist(string name)
        {
            lock (_locker)
            {
                long id = _document.Root.Elements("Playlist").Select(e => Number(e, "Id")).DefaultIfEmpty(0).Max() + 1;
                _document.Root.Add(new XElement("Playlist", new XAttribute("Id", id), new XAttribute("Name", name)));
                Save();

                Playlist playlist = new Playlist();
                playlist.Id = id;
                playlist.Name = name;
                playlist.BindingTrackList = new DataBoundList<Track>();
                playlist.Owner = this;
                _playlists.BindingList.Add(playlist);
                _hasMusicDB = true;
                return playlist;
            }
        }

        /// <summary>
        /// Writes a playlist's new name (Playlist.Name's setter).
        /// </summary>
        internal void RenamePlaylist(long id, string name)
        {
            lock (_locker)
            {
                PlaylistElement(id).SetAttributeValue("Name", name);
                Save();
            }
        }

        /// <summary>
        /// A flag attribute of the Device element, read now.
        /// </summary>
        internal bool ReadDeviceFlag(string name)
        {
            lock (_locker)
            {
                return Flag(_document.Root, name);
            }
        }

        /// <summary>
        /// Copies device.xml to a file (a backup).
        /// </summary>
        internal void SaveDeviceXmlAs(string file)
        {
            lock (_locker)
            {
                File.Copy(Path.Combine(_folder, DeviceXmlName), file, true);
            }
        }

        /// <summary>
        /// Copies a file over device.xml (a restore) and re-reads it.
        /// </summary>
        internal void ReplaceDeviceXml(string file)
        {
            lock (_locker)
            {
                File.Copy(file, Path.Combine(_folder, DeviceXmlName), true);
                Load();
            }
        }

        /// <summary>
        /// Writes the device.xml of a folder that has none: a device named after the folder with
        /// an empty music database.
        /// </summary>
        internal static void WritePlainDeviceXml(string folder)
        {
            string name = Path.GetFileName(folder);
            string file = Path.Combine(folder, DeviceXmlName);
            if (!File.Exists(file))
            {
                new XDocument(new XElement("Device",
                    new XAttribute("Name", name),
                    new XAttribute("SerialNumber", name),
                    new XAttribute("Type", "iPod"),
                    new XAttribute("Version", "1.0"),
                    new XElement("Playlist", new XAttribute("Id", 1), new XAttribute("Name", name), new XAttribute("Master", "true")))).Save(file);
            }
        }

        private void Load()
        {
            lock (_locker)
            {
                XDocument document = XDocument.Load(Path.Combine(_folder, DeviceXmlName));
                XElement root = document.Root;

                DeviceInfo info = new DeviceInfo();
                info.DeviceName = Text(root, "Name");
                info.DeviceType = (DeviceTypeEnum)Enum.Parse(typeof(DeviceTypeEnum), Text(root, "Type"), true);
                info.SerialNumber = Text(root, "SerialNumber");
                info.CurrentCapacity = (int)Number(root, "BatteryPercent");
                info.Version = Text(root, "Version");
                info.IsIosDevice = Flag(root, "IosDevice");
                info.IsAirSync = Flag(root, "AirSync");
                info.IsSupportVideo = Flag(root, "Video");
                info.IsSupportiPodcast = Flag(root, "Podcast");
                info.IsSupportiTunesU = Flag(root, "iTunesU");
                info.IsSupportRingtone = Flag(root, "Ringtone");

                Dictionary<long, Track> tracks = new Dictionary<long, Track>();
                DataBoundList<Track> trackList = new DataBoundList<Track>();
                foreach (XElement element in root.Elements("Track"))
                {
                    Track track = new Track();
                    track.Id = Number(element, "Id");
                    track.Title = Text(element, "Title");
                    track.Artist = Text(element, "Artist");
                    track.Album = Text(element, "Album");
                    track.MediaType = Track.ParseMediaType(Text(element, "MediaType"));
                    track.Seconds = Number(element, "Seconds");
                    track.FileSize = new IPodTrackSize(Number(element, "Bytes"));
                    track.PlayCount = (int)Number(element, "PlayCount");
                    track.Rating = (int)Number(element, "Rating");
                    track.File = Text(element, "File");
                    tracks[track.Id] = track;
                    trackList.Add(track);
                }

                DataBoundList<Playlist> playlistList = new DataBoundList<Playlist>();
                foreach (XElement element in root.Elements("Playlist"))
                {
                    Playlist playlist = new Playlist();
                    playlist.Id = Number(element, "Id");
                    playlist.Name = Text(element, "Name");
                    playlist.IsMaster = Flag(element, "Master");
                    playlist.IsSmartPlaylist = Flag(element, "Smart");
                    playlist.DistinguishedKind = (int)Number(element, "Kind");
                    playlist.IsPodcastPlaylist = Flag(element, "Podcast");
                    playlist.IsAudiobookPlaylist = Flag(element, "Audiobook");
                    playlist.IsiTunesUPlaylist = Flag(element, "iTunesU");
                    playlist.IsVoiceMemoPlaylist = Flag(element, "VoiceMemo");
                    playlist.IsPurchases = Flag(element, "Purchases");
                    playlist.BindingTrackList = new DataBoundList<Track>(element.Elements("Item")
                        .Select(e => Number(e, "Track")).Where(id => tracks.ContainsKey(id)).Select(id => tracks[id]));
                    playlist.Owner = this;
                    playlistList.Add(playlist);
                }

                List<DeviceApp> applications = root.Elements("App").Select(e => new DeviceApp
                {
                    Name = Text(e, "Name"),
                    Version = Text(e, "Version"),
                    Bytes = Number(e, "Bytes")
                }).ToList();
                List<PhotoAlbum> photoAlbums = root.Elements("PhotoAlbum").Select(e => new PhotoAlbum
                {
                    Name = Text(e, "Name"),
                    Photos = e.Elements("Photo").Select(p => new Photo { File = Text(p, "File"), Bytes = Number(p, "Bytes") }).ToList()
                }).ToList();
                List<VoiceMemo> voiceMemos = root.Elements("VoiceMemo").Select(e => new VoiceMemo
                {
                    Name = Text(e, "Name"),
                    Seconds = Real(e, "Seconds"),
                    Bytes = Number(e, "Bytes"),
                    File = Text(e, "File")
                }).ToList();

                _document = document;
                _deviceInfo = info;
                _podConnectType = Text(root, "Connect") == "" ? ConnetTypeEnum.Usb : (ConnetTypeEnum)Enum.Parse(typeof(ConnetTypeEnum), Text(root, "Connect"), true);
                _tracks = new TrackList { BindingList = trackList };
                _playlists = new PlaylistList { BindingList = playlistList };
                _applications = applications;
                _photoAlbums = photoAlbums;
                _voiceMemos = voiceMemos;
                _hasMusicDB = root.Element("Track") != null || root.Element("Playlist") != null;
            }
        }

        private void Save()
        {
            _document.Save(Path.Combine(_folder, DeviceXmlName));
        }

        private XElement PlaylistElement(long id)
        {
            return _document.Root.Elements("Playlist").First(e => Number(e, "Id") == id);
        }

        private string FullPath(string file)
        {
            return Path.Combine(_folder, file.Replace('/', Path.DirectorySeparatorChar));
        }

        private static string Text(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute != null ? attribute.Value : "";
        }

        private static long Number(XElement element, string name)
        {
            long value;
            long.TryParse(Text(element, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private static double Real(XElement element, string name)
        {
            double value;
            double.TryParse(Text(element, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private static bool Flag(XElement element, string name)
        {
            return string.Equals(Text(element, name), "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
