// Stand-in for the media-library reader (iTunesAnalyze): instead of asking the host program, it
// reads the XML property list "iTunes\iTunes Library.xml" that iTunes writes beside
// "iTunes Library.itl" under UtilTool.ReadiTunesMuiscFolder(). Each file waiting in
// "iTunes Media\Automatically Add to iTunes" is listed too, as iTunes takes it in: named from
// "Artist - Title.ext", a Movie when it is a video file and Music otherwise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using iTunesAnalyze.Entity;
using iTunesAnalyze.Util;

namespace iTunesAnalyze.Executer
{
    /// <summary>
    /// Reads the PC's library.
    /// </summary>
    public static class iTunesLibraryReader
    {
        /// <summary>
        /// The path of the library file.
        /// </summary>
        public static string LibraryFilePath()
        {
            return Path.Combine(UtilTool.ReadiTunesMuiscFolder(), "iTunes", "iTunes Library.xml");
        }

        /// <summary>
        /// Reads the library; null when there is no library file.
        /// </summary>
        public static iTunesLibrary Read()
        {
            string path = LibraryFilePath();
            if (!File.Exists(path))
            {
                return null;
            }
            XDocument document;
            // iTunes writes a DOCTYPE naming Apple's DTD; it is skipped, not fetched.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            using (FileStream stream = File.OpenRead(path))
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                document = XDocument.Load(reader);
            }
            Dictionary<string, object> root = (Dictionary<string, object>)ParseValue(document.Root.Element("dict"));

            iTunesLibrary library = new iTunesLibrary();
            library.ApplicationVersion = GetValue<string>(root, "Application Version");
            library.Tracks = new List<iTunesTrack>();
            library.Playlists = new List<iTunesPlaylist>();

            string mediaFolderUrl = GetValue<string>(root, "Music Folder");
            string mediaFolder = Path.Combine(Path.GetDirectoryName(path), "iTunes Media");
            Dictionary<string, object> tracks = GetValue<Dictionary<string, object>>(root, "Tracks");
            if (tracks != null)
            {
                foreach (Dictionary<string, object> values in tracks.Values.OfType<Dictionary<string, object>>())
                {
                    library.Tracks.Add(ReadTrack(values, mediaFolderUrl, mediaFolder));
                }
            }
            string addFolder = Path.Combine(mediaFolder, "Automatically Add to iTunes");
            if (Directory.Exists(addFolder))
            {
                int trackId = library.Tracks.Count == 0 ? 1 : library.Tracks.Max(t => t.TrackId) + 1;
                foreach (string file in Directory.GetFiles(addFolder))
                {
                    library.Tracks.Add(ReadWaitingFile(file, trackId++));
                }
            }

            List<object> playlists = GetValue<List<object>>(root, "Playlists");
            if (playlists != null)
            {
                foreach (Dictionary<string, object> values in playlists.OfType<Dictionary<string, object>>())
                {
                    // The master playlist (the whole library) and the lists iTunes keeps for its
                    // own kinds ("Distinguished Kind") are not the user's playlists.
                    if (GetValue<bool>(values, "Master") || values.ContainsKey("Distinguished Kind"))
                    {
                        continue;
                    }
                    iTunesPlaylist playlist = new iTunesPlaylist();
                    playlist.Name = GetValue<string>(values, "Name");
                    playlist.TrackIds = new List<int>();
                    List<object> items = GetValue<List<object>>(values, "Playlist Items");
                    if (items != null)
                    {
                        foreach (Dictionary<string, object> item in items.OfType<Dictionary<string, object>>())
                        {
                            playlist.TrackIds.Add((int)GetValue<long>(item, "Track ID"));
                        }
                    }
                    library.Playlists.Add(playlist);
                }
            }
            return library;
        }

        /// <summary>
        /// One track from its dict.
        /// </summary>
        private static iTunesTrack ReadTrack(Dictionary<string, object> values, string mediaFolderUrl, string mediaFolder)
        {
            iTunesTrack track = new iTunesTrack();
            track.TrackId = (int)GetValue<long>(values, "Track ID");
            track.Name = GetValue<string>(values, "Name");
            track.Artist = GetValue<string>(values, "Artist");
            track.Album = GetValue<string>(values, "Album");
            // Total Time is in milliseconds.
            track.Seconds = GetValue<long>(values, "Total Time") / 1000;
            track.Size = GetValue<long>(values, "Size");
            track.PlayCount = (int)GetValue<long>(values, "Play Count");
            track.Rating = (int)GetValue<long>(values, "Rating");
            track.Kind = ReadKind(values);
            track.Location = ReadLocation(GetValue<string>(values, "Location"), mediaFolderUrl, mediaFolder);
            return track;
        }

        /// <summary>
        /// A file waiting to be added: "Artist - Title.ext" gives the artist and the name.
        /// </summary>
        private static iTunesTrack ReadWaitingFile(string file, int trackId)
        {
            iTunesTrack track = new iTunesTrack();
            track.TrackId = trackId;
            string name = Path.GetFileNameWithoutExtension(file);
            int separator = name.IndexOf(" - ", StringComparison.Ordinal);
            track.Name = separator > 0 ? name.Substring(separator + 3) : name;
            track.Artist = separator > 0 ? name.Substring(0, separator) : null;
            track.Size = new FileInfo(file).Length;
            track.Kind = VideoExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()) ? iTunesMediaKind.Movie : iTunesMediaKind.Music;
            track.Location = file;
            return track;
        }

        private static readonly string[] VideoExtensions = { ".m4v", ".mp4", ".mov" };

        /// <summary>
        /// The kind from the track's flags; an audiobook is told by its Kind text or its flag.
        /// </summary>
        private static iTunesMediaKind ReadKind(Dictionary<string, object> values)
        {
            if (GetValue<bool>(values, "Podcast"))
            {
                return iTunesMediaKind.Podcast;
            }
            if (GetValue<bool>(values, "iTunesU"))
            {
                return iTunesMediaKind.iTunesU;
            }
            if (GetValue<bool>(values, "Movie"))
            {
                return iTunesMediaKind.Movie;
            }
            if (GetValue<bool>(values, "TV Show"))
            {
                return iTunesMediaKind.TVShow;
            }
            if (GetValue<bool>(values, "Music Video"))
            {
                return iTunesMediaKind.MusicVideo;
            }
            string kind = GetValue<string>(values, "Kind");
            if (GetValue<bool>(values, "Audiobook") || (kind != null && kind.Replace(" ", "").IndexOf("audiobook", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return iTunesMediaKind.Audiobook;
            }
            return iTunesMediaKind.Music;
        }

        /// <summary>
        /// The local path of a file:// Location. A library copied from elsewhere still names its
        /// files under its old media folder (the plist's "Music Folder"); such a file, when it is
        /// missing, is taken from "iTunes Media" beside the library file.
        /// </summary>
        private static string ReadLocation(string url, string mediaFolderUrl, string mediaFolder)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            string path = new Uri(url.Replace("file://localhost/", "file:///")).LocalPath;
            if (!File.Exists(path) && !string.IsNullOrEmpty(mediaFolderUrl) && url.StartsWith(mediaFolderUrl, StringComparison.OrdinalIgnoreCase))
            {
                string relative = Uri.UnescapeDataString(url.Substring(mediaFolderUrl.Length)).TrimStart('/');
                path = Path.Combine(mediaFolder, relative.Replace('/', Path.DirectorySeparatorChar));
            }
            return path;
        }

        /// <summary>
        /// A plist value: dict as a dictionary, array as a list, integer as long, date as
        /// DateTime, true and false as bool, any other (string, real, data) as its text.
        /// </summary>
        private static object ParseValue(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "dict":
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    string key = null;
                    foreach (XElement child in element.Elements())
                    {
                        if (child.Name.LocalName == "key")
                        {
                            key = child.Value;
                        }
                        else if (key != null)
                        {
                            dict[key] = ParseValue(child);
                            key = null;
                        }
                    }
                    return dict;
                case "array":
                    return element.Elements().Select(ParseValue).ToList();
                case "integer":
                    return long.Parse(element.Value, CultureInfo.InvariantCulture);
                case "date":
                    return XmlConvert.ToDateTime(element.Value, XmlDateTimeSerializationMode.Utc);
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    return element.Value;
            }
        }

        /// <summary>
        /// The value of a key when it has the given type, else the type's default.
        /// </summary>
        private static T GetValue<T>(Dictionary<string, object> values, string key)
        {
            object value;
            if (values != null && values.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }
}
