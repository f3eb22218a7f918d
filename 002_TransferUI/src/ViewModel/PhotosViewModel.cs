using System;
using System.Collections.ObjectModel;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's photo albums.
    /// </summary>
    public class PhotosViewModel : ViewModelBase
    {
        public PhotosViewModel(string identifyKey, bool forDisplay)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<PhotosDetailViewModel> PhotoCollection { get; private set; }

        /// <summary>
        /// Fills the main window's totals line.
        /// </summary>
        public void TotalCollection()
        {
            throw new NotImplementedException();
        }

        public void ClearSelectItems()
        {
            throw new NotImplementedException();
        }
    }
}
