using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ToolsHelper.SysLog;
using TransferUI.DataAccess;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's playlists and the selected playlist's tracks.
    /// </summary>
    public class PlayListViewModel : ViewModelBase
    {
        /// <summary>
        /// The view's track list.
        /// </summary>
        public ListView mediaListview;

        private string _identifyKey;

        public PlayListViewModel(string identifyKey)
        {
            _identifyKey = identifyKey;
            PlayListCollection = new ObservableCollection<PlayListEntity>();
            PlaylistMediaTracks = new ObservableCollection<TrackViewModel>();
            LoadPlayLists(false);
        }

        /// <summary>
        /// The playlists, the master first, then the smart ones, then the rest.
        /// </summary>
        public ObservableCollection<PlayListEntity> PlayListCollection { get; private set; }

        /// <summary>
        /// The selected playlist's tracks.
        /// </summary>
        public ObservableCollection<TrackViewModel> PlaylistMediaTracks { get; private set; }

        private PlayListEntity _selectedPlayList;
        /// <summary>
        /// The selected playlist; setting it lists its tracks and shows their totals.
        /// </summary>
        public PlayListEntity SelectedPlayList
        {
            get { return _selectedPlayList; }
            set
            {
                _selectedPlayList = value;
                OnPropertyChanged("SelectedPlayList");
                LoadPlayListTracks();
            }
        }

        /// <summary>
        /// Reads the playlists from the device again (through AirSync for an AirSync device).
        /// </summary>
        public void RefreshMasterplayListvm()
        {
            LoadPlayLists(true);
        }

        /// <summary>
        /// Clears the selection of the track rows.
        /// </summary>
        public void ClearSelectPlayList()
        {
            foreach (TrackViewModel track in PlaylistMediaTracks)
            {
                track.IsSelected = false;
            }
        }

        /// <summary>
        /// Asks for a name and creates the playlist on the device.
        /// </summary>
        public void NewPlayList()
        {
            AddOrEditWindow window = new AddOrEditWindow();
            AddOrEditWindowViewModel nameViewModel = new AddOrEditWindowViewModel(window);
            if (ShowNameWindow(window, nameViewModel))
            {
                try
                {
                    IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
                    if (ipod != null)
                    {
                        ipod.CreatePlaylist(nameViewModel.TxtContent);
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
                RefreshMasterplayListvm();
            }
        }

        /// <summary>
        /// Asks for a new name for the selected playlist and renames it on the device.
        /// </summary>
        public void RenamePlayList()
        {
            PlayListEntity playlist = SelectedPlayList;
            if (playlist == null)
            {
                return;
            }
            AddOrEditWindow window = new AddOrEditWindow();
            AddOrEditWindowViewModel nameViewModel = new AddOrEditWindowViewModel(LanguageResManager.GetResourceValue("Command_RenamePlaylist"), playlist.Name, window);
            if (ShowNameWindow(window, nameViewModel))
            {
                try
                {
                    playlist.Name = nameViewModel.TxtContent;
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
                RefreshMasterplayListvm();
            }
        }

        /// <summary>
        /// Shows the name dialog over the main window; true when OK passed its checks.
        /// </summary>
        private bool ShowNameWindow(AddOrEditWindow window, AddOrEditWindowViewModel nameViewModel)
        {
            nameViewModel.CheckAddOrEditIsExistEvent += IsPlayListNameExist;
            window.DataContext = nameViewModel;
            window.Owner = MainViewManager.getInstence().MainWindowObject;
            window.ShowDialog();
            return nameViewModel.OperationResult;
        }

        /// <summary>
        /// True when a playlist on the device already has the name.
        /// </summary>
        private bool IsPlayListNameExist(string name)
        {
            IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
            return ipod != null && ipod.Playlists.BindingList != null && ipod.Playlists.BindingList.Any(p => p.Name == name);
        }

        /// <summary>
        /// Fills PlayListCollection from TrackRepository, reading the device again first when
        /// refresh is true, and selects the playlist selected before, or the master playlist.
        /// </summary>
        private void LoadPlayLists(bool refresh)
        {
            long selectedId = _selectedPlayList != null ? _selectedPlayList.Id : -1;
            PlayListCollection.Clear();
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
                if (ipod != null)
                {
                    TrackRepository repository = TrackRepository.CreateInstence();
                    if (refresh && ipod.DeviceInfo.IsAirSync)
                    {
                        repository.ReloadTrackWithAirSync(_identifyKey, LeftTreeNodesEnum.Category_Playlist);
                    }
                    else
                    {
                        repository.QueryMediaOrPlayList(_identifyKey, LeftTreeNodesEnum.Category_Playlist, refresh);
                    }
                    // The repository keeps the last device's playlists when a device has none, so
                    // they are taken only when this device has some.
                    if (repository.PlayEntityList != null && ipod.Playlists.BindingList != null && ipod.Playlists.BindingList.Count > 0)
                    {
                        foreach (PlayListEntity playlist in repository.PlayEntityList)
                        {
                            PlayListCollection.Add(playlist);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            SelectedPlayList = PlayListCollection.FirstOrDefault(p => p.Id == selectedId) ?? PlayListCollection.FirstOrDefault();
        }

        /// <summary>
        /// Lists the selected playlist's tracks and shows their totals.
        /// </summary>
        private void LoadPlayListTracks()
        {
            PlaylistMediaTracks.Clear();
            if (_selectedPlayList != null)
            {
                List<TrackEntity> tracks = TrackRepository.CreateInstence().GetPlayListMediaData(_selectedPlayList.Id);
                if (tracks != null)
                {
                    foreach (TrackEntity track in tracks)
                    {
                        PlaylistMediaTracks.Add(new TrackViewModel(track));
                    }
                }
            }
            DeviceViewModel.getInstence().MainWindowViewModel.TotalMediaInfo(PlaylistMediaTracks.Count, PlaylistMediaTracks.Sum(t => t.TimeSeconds), PlaylistMediaTracks.Sum(t => t.ByteCount));
        }
    }
}
