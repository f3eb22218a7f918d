// Stand-in for the device library (ImobiePodLib): one connected device, read from the device.xml
// of its folder under the DeviceFolder setting.
using System;
using System.Collections.Generic;
using ImobiePodLib.IPodDevice.FileSystems;
using ImobiePodLib.Parsers.iTunesDB;
using ImobiePodLib.Parsers.Photos;

namespace ImobiePodLib
{
    /// <summary>
    /// One connected device and its parsed databases.
    /// </summary>
    public class IPod
    {
        public TrackList Tracks
        {
            get { throw new NotImplementedException(); }
        }

        public PlaylistList Playlists
        {
            get { throw new NotImplementedException(); }
        }

        public DeviceInfo DeviceInfo
        {
            get { throw new NotImplementedException(); }
        }

        public ConnetTypeEnum PodConnectType
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The installed apps.
        /// </summary>
        public List<DeviceApp> Applications
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The photo albums.
        /// </summary>
        public List<PhotoAlbum> PhotoAlbums
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The voice memos.
        /// </summary>
        public List<VoiceMemo> VoiceMemos
        {
            get { throw new NotImplementedException(); }
        }

        public bool UIDisplay { get; set; }

        public void RefreshMusic()
        {
            throw new NotImplementedException();
        }

        public void RefreshMusicWithAirSync()
        {
            throw new NotImplementedException();
        }

        public void EndSync()
        {
            throw new NotImplementedException();
        }

        public void WaitForMusicDBReady()
        {
            throw new NotImplementedException();
        }

        public void EnableWifi(bool enable)
        {
            throw new NotImplementedException();
        }

        public void CreateIOS5Service()
        {
            throw new NotImplementedException();
        }

        public void Eject()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies a file onto the device and adds it as a track described by info (title, artist,
        /// album, kind, seconds, play count, rating). Returns the new track.
        /// </summary>
        public Track AddTrack(string sourceFile, Track info)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies a track's file off the device.
        /// </summary>
        public void CopyTrackFile(Track track, string destinationFile)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates an empty regular playlist on the device.
        /// </summary>
        public Playlist CreatePlaylist(string name)
        {
            throw new NotImplementedException();
        }
    }
}
