// Stand-in for the device library (ImobiePodLib): one connected device, read from the device.xml
// of its folder under the DeviceFolder setting.
using System;
using ImobiePodLib.IPodDevice.FileSystems;
using ImobiePodLib.Parsers.iTunesDB;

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
    }
}
