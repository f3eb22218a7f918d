namespace TransferUI.ViewModel
{
    /// <summary>
    /// One app.
    /// </summary>
    public class ApplicationDetailViewModel : ViewModelBase
    {
        public string AppName { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The size in bytes.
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
