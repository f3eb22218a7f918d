using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One category's tracks on one device.
    /// </summary>
    public class MediaListViewModel : ViewModelBase
    {
        public MediaListViewModel(string identifyKey, LeftTreeNodesEnum menuResKey)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<TrackViewModel> AllSelectTracks { get; private set; }

        public ObservableCollection<TrackViewModel> FilterMediaTracks { get; private set; }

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

        public void CleanSelectItems()
        {
            throw new NotImplementedException();
        }

        public void ClearFilterListInfo()
        {
            throw new NotImplementedException();
        }

        public void LoadFilterMeadiaTrachs()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reloads the tracks from the device.
        /// </summary>
        public void Refresh()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds files to the device and reloads the list.
        /// </summary>
        public void ImportFiles(string[] files)
        {
            throw new NotImplementedException();
        }
    }
}
