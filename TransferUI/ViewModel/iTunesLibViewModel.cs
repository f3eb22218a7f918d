using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using iTunesAnalyze.Entity;
using iTunesAnalyze.Executer;
using ToolsHelper.SysLog;
using TransferUI.DataAccess;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using TransferUI.View;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// The library tab: the PC's media library, read on a worker thread. Each kind the library
    /// holds is one left-menu node, keyed by the kind's name.
    /// </summary>
    public class iTunesLibViewModel : ViewModelBase
    {
        /// <summary>
        /// The library's kinds in menu order.
        /// </summary>
        private static readonly iTunesMediaKind[] MenuKinds =
        {
            iTunesMediaKind.Music, iTunesMediaKind.Movie, iTunesMediaKind.TVShow, iTunesMediaKind.MusicVideo,
            iTunesMediaKind.Podcast, iTunesMediaKind.iTunesU, iTunesMediaKind.Audiobook
        };

        private MainWindow _mainwindow;

        private iTunesLibrary _library;

        /// <summary>
        /// Reads the library and builds its menu; runs on a worker thread, so it creates no UI
        /// element and sets the tab header through the UI thread.
        /// </summary>
        public iTunesLibViewModel(TabHeaderViewModel tab, MainWindow mainwindow)
        {
            _mainwindow = mainwindow;
            LeftMenuCollection = new ObservableCollection<LeftMenuDetailViewModel>();
            ITunesLibMediaTracks = new ObservableCollection<TrackViewModel>();
            try
            {
                _library = iTunesLibraryReader.Read();
                foreach (iTunesMediaKind kind in MenuKinds)
                {
                    int count = CountOf(kind);
                    if (count > 0)
                    {
                        CreateMenuItem(kind, count, LeftMenuCollection.Count == 0);
                    }
                }
                if (LeftMenuCollection.Count > 0)
                {
                    LoadTracks(KindOf(LeftMenuCollection[0].IdentifyKey));
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                tab.DeviceName = LanguageResManager.GetResourceValue("iTunesLibrary_tabTitle");
                tab.IsTabEnabled = true;
            }));
        }

        public ObservableCollection<LeftMenuDetailViewModel> LeftMenuCollection { get; private set; }

        /// <summary>
        /// The selected node's tracks.
        /// </summary>
        public ObservableCollection<TrackViewModel> ITunesLibMediaTracks { get; private set; }

        /// <summary>
        /// The main window's view model; read on the UI thread only.
        /// </summary>
        private MainWindowViewModel MainWindowVm
        {
            get { return _mainwindow == null ? null : _mainwindow.DataContext as MainWindowViewModel; }
        }

        /// <summary>
        /// Reloads the library and shows the node's tracks.
        /// </summary>
        public void RefreshiTunesLibInfo(string identifyKey, bool isAudiobook, bool isToiTunesData)
        {
            try
            {
                _library = iTunesLibraryReader.Read();
                foreach (LeftMenuDetailViewModel node in LeftMenuCollection)
                {
                    node.ContentCount = CountOf(KindOf(node.IdentifyKey)).ToString();
                }
                LoadTracks(isAudiobook ? iTunesMediaKind.Audiobook : KindOf(identifyKey));
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            MainWindowViewModel mainVm = MainWindowVm;
            if (isToiTunesData && mainVm != null)
            {
                mainVm.IsToiTunesData = false;
            }
        }

        /// <summary>
        /// Fills the main window's totals line.
        /// </summary>
        public void TotalMediaInfo(ObservableCollection<TrackViewModel> tracks)
        {
            int files = 0;
            long times = 0;
            long size = 0;
            if (tracks != null && tracks.Count > 0)
            {
                files = tracks.Count;
                times = tracks.Sum(t => t.TimeSeconds);
                size = tracks.Sum(t => t.ByteCount);
            }
            MainWindowViewModel mainVm = MainWindowVm;
            if (mainVm != null)
            {
                mainVm.TotalMediaInfo(files, times, size);
            }
        }

        /// <summary>
        /// Adds the node of one kind, with the library's own commands.
        /// </summary>
        private void CreateMenuItem(iTunesMediaKind kind, int count, bool isSelected)
        {
            LeftTreeNodesEnum node = TrackExporter.CategoryOf(kind);
            MainMenuEntity menuEntity = new MainMenuEntity();
            menuEntity.IdentifyKey = kind.ToString();
            menuEntity.TitleName = kind == iTunesMediaKind.Audiobook ? LanguageResManager.GetResourceValue("iTunesLibrary_Menu_Audiobook") : LanguageResManager.GetResourceValue(node.ToString());
            menuEntity.ResKeyName = node;
            // Each Category_* node has its icon under the Image_* key of the same name.
            menuEntity.MenuIcon = LanguageResManager.GetResourceValue(node.ToString().Replace("Category_", "Image_"));
            menuEntity.FilesCount = count.ToString();
            menuEntity.VisibilityFileCount = Visibility.Visible;
            menuEntity.SelectMenu = isSelected;
            LeftMenuDetailViewModel detailVM = new LeftMenuDetailViewModel(menuEntity);
            detailVM.Commands.Clear();
            detailVM.Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Refresh"), new RelayCommand((param) =>
            {
                RefreshiTunesLibInfo(detailVM.IdentifyKey, kind == iTunesMediaKind.Audiobook, false);
                TotalMediaInfo(ITunesLibMediaTracks);
            })));
            detailVM.Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Export"), new RelayCommand((param) => TransferUI.ViewModel.WizardViewModel.WizardViewModel.ShowWizard(iWizardOpenSource.iTunesOpen, null))));
            detailVM.PropertyChanged += OnLeftMenuPropertyChanged;
            LeftMenuCollection.Add(detailVM);
        }

        /// <summary>
        /// A node becoming selected shows its tracks, its commands and their totals.
        /// </summary>
        private void OnLeftMenuPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LeftMenuDetailViewModel node = sender as LeftMenuDetailViewModel;
            if (e.PropertyName == "IsSelected" && node.IsSelected)
            {
                LoadTracks(KindOf(node.IdentifyKey));
                MainWindowViewModel mainVm = MainWindowVm;
                if (mainVm != null)
                {
                    mainVm.Commands = node.Commands;
                }
                TotalMediaInfo(ITunesLibMediaTracks);
            }
        }

        /// <summary>
        /// Fills ITunesLibMediaTracks with the library's tracks of one kind.
        /// </summary>
        private void LoadTracks(iTunesMediaKind kind)
        {
            ITunesLibMediaTracks.Clear();
            if (_library != null)
            {
                foreach (iTunesTrack track in _library.Tracks.Where(t => t.Kind == kind))
                {
                    ITunesLibMediaTracks.Add(new TrackViewModel(track));
                }
            }
        }

        private int CountOf(iTunesMediaKind kind)
        {
            return _library == null ? 0 : _library.Tracks.Count(t => t.Kind == kind);
        }

        private static iTunesMediaKind KindOf(string identifyKey)
        {
            return (iTunesMediaKind)Enum.Parse(typeof(iTunesMediaKind), identifyKey);
        }
    }
}
