using System;
using System.Collections.ObjectModel;
using TransferUI.View;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// The library tab: the PC's media library, read on a worker thread.
    /// </summary>
    public class iTunesLibViewModel : ViewModelBase
    {
        public iTunesLibViewModel(TabHeaderViewModel tab, MainWindow mainwindow)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<LeftMenuDetailViewModel> LeftMenuCollection { get; private set; }

        public ObservableCollection<TrackViewModel> ITunesLibMediaTracks { get; private set; }

        /// <summary>
        /// Reloads the library and shows the node's tracks.
        /// </summary>
        public void RefreshiTunesLibInfo(string identifyKey, bool isAudiobook, bool isToiTunesData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills the main window's totals line.
        /// </summary>
        public void TotalMediaInfo(ObservableCollection<TrackViewModel> tracks)
        {
            throw new NotImplementedException();
        }
    }
}
