using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ImobiePodLib;
using ImobiePodLib.Parsers.iTunesDB;
using iTunesAnalyze.Entity;
using ToolsHelper.SysLog;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.DataAccess
{
    /// <summary>
    /// The tracks and playlists of an export source (a device or the library), and the copying of
    /// the chosen ones to a folder or onto another device.
    /// </summary>
    public class TrackExporter
    {
        /// <summary>
        /// The menu categories whose tracks can be exported, in menu order.
        /// </summary>
        private static readonly LeftTreeNodesEnum[] ExportCategories =
        {
            LeftTreeNodesEnum.Category_Music, LeftTreeNodesEnum.Category_Movies, LeftTreeNodesEnum.Category_TVShow,
            LeftTreeNodesEnum.Category_MusicVideo, LeftTreeNodesEnum.Category_PodCasts, LeftTreeNodesEnum.Category_iTunesU,
            LeftTreeNodesEnum.Category_iBooks, LeftTreeNodesEnum.Category_Audiobook, LeftTreeNodesEnum.Category_Ringtone
        };

        /// <summary>
        /// The source device, or null for the library.
        /// </summary>
        private IPod _sourcePod;

        private TrackExporter(IPod sourcePod)
        {
            _sourcePod = sourcePod;
            Tracks = new List<ExportTrack>();
            Playlists = new List<ExportPlaylist>();
            FailedTracks = new List<string>();
        }

        /// <summary>
        /// The source's tracks, by menu category.
        /// </summary>
        public List<ExportTrack> Tracks { get; private set; }

        /// <summary>
        /// The source's playlists.
        /// </summary>
        public List<ExportPlaylist> Playlists { get; private set; }

        /// <summary>
        /// What the last export could not write, as "artist - title" or a playlist's name.
        /// </summary>
        public List<string> FailedTracks { get; private set; }

        /// <summary>
        /// Called before each track is exported, with its position counted from 1.
        /// </summary>
        public Action<int, ExportTrack> Progress { get; set; }

        /// <summary>
        /// A device's tracks, as its media pages list them, and its playlists, as its playlist page
        /// lists them but without the master playlist. A null device has none.
        /// </summary>
        public static TrackExporter FromDevice(IPod pod)
        {
            TrackExporter exporter = new TrackExporter(pod);
            Dictionary<long, ExportTrack> byId = new Dictionary<long, ExportTrack>();
            foreach (LeftTreeNodesEnum category in ExportCategories)
            {
                List<TrackEntity> entities = TrackRepository.CreateInstence().GetTrackListByMediaType(pod, category);
                if (entities == null)
                {
                    continue;
                }
                foreach (TrackEntity entity in entities)
                {
                    ExportTrack track = new ExportTrack
                    {
                        Title = entity.Title,
                        Artist = entity.Artist,
                        Album = entity.Album,
                        Category = category,
                        MediaType = entity.MediaType,
                        Seconds = entity.Seconds,
                        PlayCount = entity.PlayCount,
                        Rating = entity.Rating,
                        DeviceTrack = entity.Track,
                        SourceFile = entity.Track.File
                    };
                    exporter.Tracks.Add(track);
                    byId[entity.Id] = track;
                }
            }
            if (pod != null && pod.Playlists != null && pod.Playlists.BindingList != null)
            {
                foreach (Playlist playlist in pod.Playlists.BindingList.Where(p => !p.IsMaster && !p.IsPodcastPlaylist && !p.IsAudiobookPlaylist && !p.IsiTunesUPlaylist && !p.IsVoiceMemoPlaylist))
                {
                    List<ExportTrack> items = new List<ExportTrack>();
                    if (playlist.BindingTrackList != null)
                    {
                        foreach (Track item in playlist.BindingTrackList)
                        {
                            ExportTrack track;
                            if (byId.TryGetValue(item.Id, out track))
                            {
                                items.Add(track);
                            }
                        }
                    }
                    exporter.Playlists.Add(new ExportPlaylist { Name = playlist.Name, Tracks = items });
                }
            }
            return exporter;
        }

        /// <summary>
        /// The library's tracks and playlists. A null library has none.
        /// </summary>
        public static TrackExporter FromLibrary(iTunesLibrary library)
        {
            TrackExporter exporter = new TrackExporter(null);
            Dictionary<int, ExportTrack> byId = new Dictionary<int, ExportTrack>();
            if (library != null && library.Tracks != null)
            {
                foreach (iTunesTrack entity in library.Tracks)
                {
                    ExportTrack track = new ExportTrack
                    {
                        Title = entity.Name,
                        Artist = entity.Artist,
                        Album = entity.Album,
                        Seconds = entity.Seconds,
                        PlayCount = entity.PlayCount,
                        Rating = entity.Rating,
                        SourceFile = entity.Location
                    };
                    track.Category = CategoryOf(entity.Kind);
                    track.MediaType = MediaTypeOf(track.Category);
                    exporter.Tracks.Add(track);
                    byId[entity.TrackId] = track;
                }
            }
            if (library != null && library.Playlists != null)
            {
                foreach (iTunesPlaylist playlist in library.Playlists)
                {
                    List<ExportTrack> items = new List<ExportTrack>();
                    if (playlist.TrackIds != null)
                    {
                        foreach (int id in playlist.TrackIds)
                        {
                            ExportTrack track;
                            if (byId.TryGetValue(id, out track))
                            {
                                items.Add(track);
                            }
                        }
                    }
                    exporter.Playlists.Add(new ExportPlaylist { Name = playlist.Name, Tracks = items });
                }
            }
            return exporter;
        }

        /// <summary>
        /// Copies the tracks' files into the folder (created when missing), each named
        /// "artist - title", then writes one .m3u of the copied files for each playlist given.
        /// Returns how many tracks were copied.
        /// </summary>
        public int ExportToFolder(List<ExportTrack> tracks, string folder, List<ExportPlaylist> playlists)
        {
            FailedTracks.Clear();
            Directory.CreateDirectory(folder);
            Dictionary<ExportTrack, string> copied = new Dictionary<ExportTrack, string>();
            for (int i = 0; i < tracks.Count; i++)
            {
                ExportTrack track = tracks[i];
                if (Progress != null)
                {
                    Progress(i + 1, track);
                }
                try
                {
                    string destination = FreeFileName(folder, TrackName(track), Path.GetExtension(track.SourceFile));
                    if (track.DeviceTrack != null)
                    {
                        _sourcePod.CopyTrackFile(track.DeviceTrack, destination);
                    }
                    else
                    {
                        File.Copy(track.SourceFile, destination);
                    }
                    copied[track] = destination;
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    FailedTracks.Add(TrackName(track));
                }
            }
            if (playlists != null)
            {
                foreach (ExportPlaylist playlist in playlists)
                {
                    try
                    {
                        List<string> lines = new List<string> { "#EXTM3U" };
                        foreach (ExportTrack track in playlist.Tracks.Where(t => copied.ContainsKey(t)))
                        {
                            lines.Add(string.Format("#EXTINF:{0},{1}", track.Seconds, TrackName(track)));
                            lines.Add(Path.GetFileName(copied[track]));
                        }
                        File.WriteAllLines(FreeFileName(folder, playlist.Name, ".m3u"), lines);
                    }
                    catch (Exception ex)
                    {
                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                        FailedTracks.Add(playlist.Name);
                    }
                }
            }
            return copied.Count;
        }

        /// <summary>
        /// Adds the tracks to the target device, with their play counts and ratings when asked.
        /// A device track is first copied off its device into a temporary file. Returns how many
        /// tracks were added.
        /// </summary>
        public int ExportToDevice(List<ExportTrack> tracks, IPod target, bool withPlayCounts)
        {
            FailedTracks.Clear();
            int added = 0;
            for (int i = 0; i < tracks.Count; i++)
            {
                ExportTrack track = tracks[i];
                if (Progress != null)
                {
                    Progress(i + 1, track);
                }
                try
                {
                    Track info = new Track { Title = track.Title, Artist = track.Artist, Album = track.Album, MediaType = track.MediaType, Seconds = track.Seconds };
                    if (withPlayCounts)
                    {
                        info.PlayCount = track.PlayCount;
                        info.Rating = track.Rating;
                    }
                    if (track.DeviceTrack != null)
                    {
                        string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(track.SourceFile));
                        try
                        {
                            _sourcePod.CopyTrackFile(track.DeviceTrack, temp);
                            target.AddTrack(temp, info);
                        }
                        finally
                        {
                            File.Delete(temp);
                        }
                    }
                    else
                    {
                        target.AddTrack(track.SourceFile, info);
                    }
                    added++;
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    FailedTracks.Add(TrackName(track));
                }
            }
            return added;
        }

        /// <summary>
        /// "artist - title", or the title alone when the artist is empty.
        /// </summary>
        private static string TrackName(ExportTrack track)
        {
            return string.IsNullOrEmpty(track.Artist) ? track.Title : track.Artist + " - " + track.Title;
        }

        /// <summary>
        /// A path in the folder for the name and extension that no file holds yet: characters a
        /// file name cannot hold become '_', and " (2)", " (3)"... is added when needed.
        /// </summary>
        private static string FreeFileName(string folder, string name, string extension)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = "_";
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            string path = Path.Combine(folder, name + extension);
            for (int i = 2; File.Exists(path); i++)
            {
                path = Path.Combine(folder, string.Format("{0} ({1}){2}", name, i, extension));
            }
            return path;
        }

        /// <summary>
        /// The menu category of a library track's kind.
        /// </summary>
        public static LeftTreeNodesEnum CategoryOf(iTunesMediaKind kind)
        {
            switch (kind)
            {
                case iTunesMediaKind.Movie:
                    return LeftTreeNodesEnum.Category_Movies;
                case iTunesMediaKind.TVShow:
                    return LeftTreeNodesEnum.Category_TVShow;
                case iTunesMediaKind.MusicVideo:
                    return LeftTreeNodesEnum.Category_MusicVideo;
                case iTunesMediaKind.Podcast:
                    return LeftTreeNodesEnum.Category_PodCasts;
                case iTunesMediaKind.iTunesU:
                    return LeftTreeNodesEnum.Category_iTunesU;
                case iTunesMediaKind.Audiobook:
                    return LeftTreeNodesEnum.Category_Audiobook;
                default:
                    return LeftTreeNodesEnum.Category_Music;
            }
        }

        /// <summary>
        /// The kind given to a track added to a category; each is a kind the category lists.
        /// </summary>
        public static MediaType MediaTypeOf(LeftTreeNodesEnum category)
        {
            switch (category)
            {
                case LeftTreeNodesEnum.Category_Movies:
                    return MediaType.Video;
                case LeftTreeNodesEnum.Category_TVShow:
                    return MediaType.TvShow;
                case LeftTreeNodesEnum.Category_MusicVideo:
                    return MediaType.VideoMusic;
                case LeftTreeNodesEnum.Category_PodCasts:
                    return MediaType.Podcast;
                case LeftTreeNodesEnum.Category_iTunesU:
                    return MediaType.iTunesU;
                case LeftTreeNodesEnum.Category_iBooks:
                    return MediaType.EBook;
                case LeftTreeNodesEnum.Category_Audiobook:
                    return MediaType.Audiobook;
                case LeftTreeNodesEnum.Category_Ringtone:
                    return MediaType.Tone;
                default:
                    return MediaType.Audio;
            }
        }
    }
}
