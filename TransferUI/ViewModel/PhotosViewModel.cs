using System;
using System.Collections.ObjectModel;
using System.Linq;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.Parsers.Photos;
using ToolsHelper.SysLog;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's photo albums. Built for display, it also fills the totals line; built only for
    /// counting (on a worker thread), it touches nothing of the main window.
    /// </summary>
    public class PhotosViewModel : ViewModelBase
    {
        public PhotosViewModel(string identifyKey, bool forDisplay)
        {
            PhotoCollection = new ObservableCollection<PhotosDetailViewModel>();
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identifyKey);
                if (ipod != null)
                {
                    foreach (PhotoAlbum album in ipod.PhotoAlbums)
                    {
                        PhotoCollection.Add(new PhotosDetailViewModel { AlbumName = album.Name, PhotoCount = album.Photos.Count, Size = album.Photos.Sum(p => p.Bytes) });
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            if (forDisplay)
            {
                TotalCollection();
            }
        }

        public ObservableCollection<PhotosDetailViewModel> PhotoCollection { get; private set; }

        /// <summary>
        /// Fills the main window's totals line with the number and size of the photos.
        /// </summary>
        public void TotalCollection()
        {
            DeviceViewModel.getInstence().MainWindowViewModel.TotalMediaInfo(PhotoCollection.Sum(a => a.PhotoCount), 0, PhotoCollection.Sum(a => a.Size));
        }

        /// <summary>
        /// Clears the selection of every album.
        /// </summary>
        public void ClearSelectItems()
        {
            foreach (PhotosDetailViewModel album in PhotoCollection)
            {
                album.IsSelected = false;
            }
        }
    }
}
