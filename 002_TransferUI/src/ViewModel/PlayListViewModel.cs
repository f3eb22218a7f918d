using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's playlists and the selected playlist's tracks.
    /// </summary>
    public class PlayListViewModel : ViewModelBase
    {
        /// <summary>
        /// The view's playlist list.
        /// </summary>
        public ListView mediaListview;

        public PlayListViewModel(string identifyKey)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<TrackViewModel> PlaylistMediaTracks { get; private set; }

        public void RefreshMasterplayListvm()
        {
            throw new NotImplementedException();
        }

        public void ClearSelectPlayList()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Asks for a name and creates the playlist on the device.
        /// </summary>
        public void NewPlayList()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Asks for a new name for the selected playlist and renames it on the device.
        /// </summary>
        public void RenamePlayList()
        {
            throw new NotImplementedException();
        }
    }
}
