namespace TransferUI.ViewModel
{
    /// <summary>
    /// One photo album.
    /// </summary>
    public class PhotosDetailViewModel : ViewModelBase
    {
        public string AlbumName { get; set; }

        /// <summary>
        /// The number of photos in the album.
        /// </summary>
        public int PhotoCount { get; set; }

        /// <summary>
        /// The photos' total size in bytes.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// The size as text, such as "3.81MB".
        /// </summary>
        public string SizeText
        {
            get { return ToolsHelper.CommonTools.GetFileSizeString(Size, 2); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }
}
