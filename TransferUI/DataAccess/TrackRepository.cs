/*
 * Builds UI track and playlist entities from a connected device's library for one left-tree
 * category. Callers get the shared instance from CreateInstence. QueryMediaOrPlayList or
 * ReloadTrackWithAirSync then find the device by key through CIPodManager, refresh its music,
 * filter its tracks with GetTrackListByMediaType into TrackEnittyList and call EndSync. The
 * playlist category fills PlayEntityList instead, which GetPlayListMediaData later searches by id,
 * so a playlist query must run first. Results live in instance fields, so each query replaces what
 * earlier callers read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ImobiePodLib.Databinding;
using ImobiePodLib.Parsers.iTunesDB;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using ImobiePodLib.CPod;
using ImobiePodLib;

namespace TransferUI.DataAccess
{
    public class TrackRepository
    {
        #region Attributes

        /// <summary>
        /// Result of the last query. It is left unchanged when the device key matches nothing, and
        /// is null after a playlist query.
        /// </summary>
        private List<TrackEntity> _trackEnittyList;

        public IPod pod;

        private List<PlayListEntity> _playEntityList;

        public List<TrackEntity> TrackEnittyList
        {
            get
            {
                return _trackEnittyList;
            }
        }

        public List<PlayListEntity> PlayEntityList
        {
            get
            {
                return _playEntityList;
            }
            set
            {
                _playEntityList = value;
            }
        }

        /// <summary>
        /// Created on the first CreateInstence call and returned by every later one.
        /// </summary>
        static TrackRepository _instence = null;

        #endregion Attributes

        public static TrackRepository CreateInstence()
        {
            if (_instence == null)
            {
                _instence = new TrackRepository();

                return _instence;
            }
            else
            {
                return _instence;
            }
        }

        /// <summary>
        /// 查询Track或者Playlist
        /// </summary>
        public void QueryMediaOrPlayList(String IdentifyKey, LeftTreeNodesEnum SelectType, Boolean IsRefresh)
        {
            // An unknown key leaves both lists as they were after the previous query.
            IPod pod = CIPodManager.getInstence().GetCIPodByKey(IdentifyKey);
            if (pod != null)
            {
                if (IsRefresh)
                {
                    // Runs only when IsRefresh is true, and before the tracks are read below.
                    pod.RefreshMusic();
                }

                _trackEnittyList = GetTrackListByMediaType(pod, SelectType);

                // Both query methods call EndSync after the list is built.
                pod.EndSync();
            }
        }

        public void ReloadTrackWithAirSync(String IdentifyKey, LeftTreeNodesEnum SelectType)
        {
            IPod pod = CIPodManager.getInstence().GetCIPodByKey(IdentifyKey);
            if (pod != null)
            {
                // Same sequence as QueryMediaOrPlayList, except that the refresh step always runs,
                // through RefreshMusicWithAirSync.
                pod.RefreshMusicWithAirSync();
                _trackEnittyList = GetTrackListByMediaType(pod, SelectType);

                pod.EndSync();
            }
        }

        /// <summary>
        /// Returns null when ipod, its Tracks or their BindingList is null, for the playlist
        /// category, and for any category without a case. Otherwise it returns a new, possibly
        /// empty, list of TrackEntity wrappers.
        /// </summary>
        public List<TrackEntity> GetTrackListByMediaType(IPod ipod, LeftTreeNodesEnum selectType)
        {
            List<TrackEntity> lists = null;
            
            if (ipod != null)
            {
                DataBoundList<Track> trackBindingList = null;
                if (ipod.Tracks != null)
                {
                    trackBindingList = ipod.Tracks.BindingList;
                }

                if (trackBindingList != null)
                {
                    // Each case compares MediaType with == against exact values, so a combination
                    // of flags that a case does not list, such as Podcast with Audio, matches
                    // nothing.
                    switch (selectType)
                    {
                        case LeftTreeNodesEnum.Category_Music:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.AudioVideo || t.MediaType == MediaType.Audio).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_Movies:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.Video).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_TVShow:
                            // TV shows also accept the TvShow and VideoMusic combination. Podcasts
                            // and iTunes U likewise accept their listed Video or Audio
                            // combinations.
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.TvShow || t.MediaType == (MediaType.TvShow | MediaType.VideoMusic)).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_MusicVideo:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.VideoMusic).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_PodCasts:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.Podcast || t.MediaType == (MediaType.Podcast | MediaType.Video)).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_iTunesU:
                            lists = trackBindingList.Where(t => (t.MediaType == (MediaType.iTunesU | MediaType.Audio) || t.MediaType == (MediaType.iTunesU | MediaType.Video) || t.MediaType == MediaType.iTunesU)).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_Audiobook:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.Audiobook).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_Ringtone:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.Tone).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_iBooks:
                            lists = trackBindingList.Where(t => t.MediaType == MediaType.EBook || t.MediaType == MediaType.PdfBook).Select(t => new TrackEntity(t)).ToList();
                            break;
                        case LeftTreeNodesEnum.Category_Playlist:
                            // This case produces no tracks: lists stays null, and the result is
                            // stored in PlayEntityList.
                            DataBoundList<Playlist> playlistBindingList = ipod.Playlists.BindingList;
                            if (playlistBindingList != null && playlistBindingList.Count > 0)
                            {
                                // Emptied before rebuilding, so if every playlist is filtered out
                                // the list ends up empty. A null or empty BindingList leaves the
                                // old entries in place.
                                if (PlayEntityList != null)
                                {
                                    PlayEntityList.Clear();
                                }

                                // Drops podcast, audiobook, iTunes U and voice memo playlists.
                                List<Playlist> plists = playlistBindingList.FindAll(p => (!p.IsPodcastPlaylist && !p.IsAudiobookPlaylist && !p.IsiTunesUPlaylist && !p.IsVoiceMemoPlaylist)).ToList();
                                if (plists != null && plists.Count > 0)
                                {
                                    Playlist plMaster = plists.Find(p => p.IsMaster);
                                    plists.Remove(plMaster);

                                    // OrderByDescending on a bool puts smart playlists first and
                                    // keeps the original order within each group. The master is
                                    // then put back at index 0, so [Master, A, smart B] becomes
                                    // [Master, B, A].
                                    plists = plists.OrderByDescending(p => p.IsSmartPlaylist).ToList();
                                    plists.Insert(0, plMaster);

                                    PlayEntityList = plists.Select(p => new PlayListEntity(p)).ToList();
                                }
                            }
                            break;
                    }
                }
            }
            
            return lists;
        }

        public List<TrackEntity> GetPlayListMediaData(long id)
        {
            List<TrackEntity> lists = null;
            // Reads the entities left by the last playlist query. Null is returned when that list
            // is empty or when the id matches no playlist.
            if (PlayEntityList != null && PlayEntityList.Count > 0)
            {
                PlayListEntity pl = PlayEntityList.Find(p => p.Id == id);
                if (pl != null && pl.PlayListMediaList != null && pl.PlayListMediaList.Count > 0)
                {
                    lists = new List<TrackEntity>();
                    // Ebooks, PDF books and tones are excluded, so a playlist holding only these
                    // yields an empty list rather than null.
                    List<Track> plist = pl.PlayListMediaList.FindAll(t => (t.MediaType != MediaType.EBook && t.MediaType != MediaType.Tone && t.MediaType != MediaType.PdfBook));
                    if (plist != null && plist.Count>0)
                    {
                        foreach (Track media in plist)
                        {
                            lists.Add(new TrackEntity(media));
                        }
                    }
                }
            }
            return lists;
        }
    }
}
