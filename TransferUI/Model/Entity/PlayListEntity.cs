/*
 * Exposes an iTunesDB Playlist to the UI by reading each property straight from the wrapped
 * object, so the values always follow the playlist's current state. Only Name also writes back,
 * and it changes the underlying playlist itself.
 */
using System;
using System.Windows;
using ImobiePodLib.Databinding;
using ImobiePodLib.Parsers.iTunesDB;
using TransferUI.Utilities;

namespace TransferUI.Model.Entity
{
    public class PlayListEntity
    {
        /// <summary>
        /// The constructor stores whatever playlist it is given without checking it, and every
        /// property dereferences it, so a null playlist makes each getter throw
        /// NullReferenceException.
        /// </summary>
        public Playlist _playlist;

        public PlayListEntity(Playlist playlist) 
        {
            _playlist = playlist;
        }

        public long Id
        {
            get { return _playlist.Id; }
        }
        public bool IsPurchases
        {
            get { return _playlist.IsPurchases; }
        }
        public String Name
        {
            get { return _playlist.Name; }
            // Setting the name here renames the wrapped playlist directly; this class keeps no
            // copy of it.
            set { _playlist.Name = value; }
        }
        public bool IsMaster
        {
            get { return _playlist.IsMaster; }
        }
        public bool IsSmartPlaylist
        {
            get { return _playlist.IsSmartPlaylist; }
        }
        public bool IsPodcastPlaylist
        {
            get { return _playlist.IsPodcastPlaylist; }
        }
        public bool IsAudiobookPlaylist
        {
            get { return _playlist.IsAudiobookPlaylist;}
        }
        public bool IsiTunesUPlaylist
        {
            get { return _playlist.IsiTunesUPlaylist;}
        }
        public bool IsUserDefinedPlaylist
        {
            get { return _playlist.IsUserDefinedPlaylist; }
        }
        //0x00 = No Preferences  是手动播放列表
        //0x01 = Audiobooks  是有声读物播放列表
        //0x02 = Movies
        //0x03 = Music
        //0x04 = TV Shows
        //0x05 = Ringtones
        //0x06 = Books
        //0x07 = Apps  是应用播放列表
        //0x08 = Photos
        //0x0A = Movie Rentals
        //0x10 = All
        //0x14 = Purchased
        //0x18 = Innovation
        //0x96 =  Genius
        public int DistinguishedKind
        {
            get { return _playlist.DistinguishedKind; }
        }
        //专辑数据列表
        public DataBoundList<Track> PlayListMediaList
        {
            // Hands back whatever list the playlist exposes as BindingTrackList, with no copying
            // or filtering done here.
            get { return _playlist.BindingTrackList; }
        }
    }
}
