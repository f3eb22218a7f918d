using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.Parsers.iTunesDB;
using ToolsHelper.SysLog;
using TransferUI.DataAccess;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One category's tracks on one device, read through TrackRepository, with the artist and
    /// album lists of the filter layout.
    /// </summary>
    public class MediaListViewModel : ViewModelBase
    {
        private string _identifyKey;

        private LeftTreeNodesEnum _menuResKey;

        public MediaListViewModel(string identifyKey, LeftTreeNodesEnum menuResKey)
        {
            _identifyKey = identifyKey;
            _menuResKey = menuResKey;
            AllSelectTracks = new ObservableCollection<TrackViewModel>();
            FilterMediaTracks = new ObservableCollection<TrackViewModel>();
            ArtistList = new ObservableCollection<FilterListDataViewModel>();
            AlbumList = new ObservableCollection<FilterListDataViewModel>();
            LoadTracks(false);
        }

        /// <summary>
        /// Every track of the category on the device.
        /// </summary>
        public ObservableCollection<TrackViewModel> AllSelectTracks { get; private set; }

        /// <summary>
        /// The tracks that the artist and album lists let through.
        /// </summary>
        public ObservableCollection<TrackViewModel> FilterMediaTracks { get; private set; }

        /// <summary>
        /// The filter layout's artists, the "all" row first.
        /// </summary>
        public ObservableCollection<FilterListDataViewModel> ArtistList { get; private set; }

        /// <summary>
        /// The filter layout's albums, the "all" row first.
        /// </summary>
        public ObservableCollection<FilterListDataViewModel> AlbumList { get; private set; }

        private bool _isExistBooks;
        public bool IsExistBooks
        {
            get { return _isExistBooks; }
            set { _isExistBooks = value; OnPropertyChanged("IsExistBooks"); }
        }

        private ICommand _dropCommand;
        public ICommand DropCommand
        {
            get { return _dropCommand; }
            set { _dropCommand = value; OnPropertyChanged("DropCommand"); }
        }

        /// <summary>
        /// Clears the selection of every row.
        /// </summary>
        public void CleanSelectItems()
        {
            foreach (TrackViewModel track in AllSelectTracks)
            {
                track.IsSelected = false;
            }
        }

        /// <summary>
        /// Empties the filter layout's lists.
        /// </summary>
        public void ClearFilterListInfo()
        {
            foreach (FilterListDataViewModel row in ArtistList.Concat(AlbumList))
            {
                row.PropertyChanged -= OnFilterRowPropertyChanged;
            }
            ArtistList.Clear();
            AlbumList.Clear();
            FilterMediaTracks.Clear();
        }

        /// <summary>
        /// Builds the artist and album lists, each with its "all" row selected, and lets every
        /// track through.
        /// </summary>
        public void LoadFilterMeadiaTrachs()
        {
            ClearFilterListInfo();
            FillFilterList(ArtistList, AllSelectTracks.Select(t => t.Artist ?? ""));
            FillFilterList(AlbumList, AllSelectTracks.Select(t => t.Album ?? ""));
            ApplyFilter();
        }

        /// <summary>
        /// Reloads the tracks from the device and shows the new totals.
        /// </summary>
        public void Refresh()
        {
            LoadTracks(true);
            if (ArtistList.Count > 0)
            {
                LoadFilterMeadiaTrachs();
                ShowTotals(FilterMediaTracks);
            }
            else
            {
                ShowTotals(AllSelectTracks);
            }
        }

        /// <summary>
        /// Adds files to the device as tracks of this category, titled by their file names, and
        /// reloads the list.
        /// </summary>
        public void ImportFiles(string[] files)
        {
            if (files == null || files.Length == 0)
            {
                return;
            }
            IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
            if (ipod == null)
            {
                return;
            }
            foreach (string file in files)
            {
                try
                {
                    Track info = new Track();
                    info.Title = Path.GetFileNameWithoutExtension(file);
                    info.MediaType = TrackExporter.MediaTypeOf(_menuResKey);
                    ipod.AddTrack(file, info);
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Fills AllSelectTracks from TrackRepository. With refresh, the device is read again
        /// first (through AirSync for an AirSync device). An unknown device gives no rows, so the
        /// repository's results of another device are never shown.
        /// </summary>
        private void LoadTracks(bool refresh)
        {
            AllSelectTracks.Clear();
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
                if (ipod == null)
                {
                    return;
                }
                TrackRepository repository = TrackRepository.CreateInstence();
                if (refresh && ipod.DeviceInfo.IsAirSync)
                {
                    repository.ReloadTrackWithAirSync(_identifyKey, _menuResKey);
                }
                else
                {
                    repository.QueryMediaOrPlayList(_identifyKey, _menuResKey, refresh);
                }
                if (repository.TrackEnittyList != null)
                {
                    foreach (TrackEntity track in repository.TrackEnittyList)
                    {
                        AllSelectTracks.Add(new TrackViewModel(track));
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// Adds the selected "all" row, then one row per distinct value in order.
        /// </summary>
        private void FillFilterList(ObservableCollection<FilterListDataViewModel> list, IEnumerable<string> values)
        {
            list.Add(new FilterListDataViewModel { IsAllSelect = true, DisplayValue = LanguageResManager.GetResourceValue("Filter_All"), IsSelected = true });
            foreach (string value in values.Distinct().OrderBy(v => v))
            {
                list.Add(new FilterListDataViewModel { DisplayValue = value });
            }
            foreach (FilterListDataViewModel row in list)
            {
                row.PropertyChanged += OnFilterRowPropertyChanged;
            }
        }

        private void OnFilterRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                ApplyFilter();
                ShowTotals(FilterMediaTracks);
            }
        }

        /// <summary>
        /// Rebuilds FilterMediaTracks: a track passes when its artist and its album are selected.
        /// A list whose "all" row is selected, or with nothing selected, lets every value through.
        /// </summary>
        private void ApplyFilter()
        {
            HashSet<string> artists = SelectedValues(ArtistList);
            HashSet<string> albums = SelectedValues(AlbumList);
            FilterMediaTracks.Clear();
            foreach (TrackViewModel track in AllSelectTracks)
            {
                if ((artists == null || artists.Contains(track.Artist ?? "")) && (albums == null || albums.Contains(track.Album ?? "")))
                {
                    FilterMediaTracks.Add(track);
                }
            }
        }

        /// <summary>
        /// The selected values of a list, or null when it lets every value through.
        /// </summary>
        private static HashSet<string> SelectedValues(ObservableCollection<FilterListDataViewModel> list)
        {
            if (!list.Any(r => r.IsSelected) || list.Any(r => r.IsAllSelect && r.IsSelected))
            {
                return null;
            }
            return new HashSet<string>(list.Where(r => r.IsSelected).Select(r => r.DisplayValue));
        }

        /// <summary>
        /// Shows the count, length and size of the listed tracks in the main window's totals line.
        /// </summary>
        private static void ShowTotals(ObservableCollection<TrackViewModel> tracks)
        {
            DeviceViewModel.getInstence().MainWindowViewModel.TotalMediaInfo(tracks.Count, tracks.Sum(t => t.TimeSeconds), tracks.Sum(t => t.ByteCount));
        }
    }
}
