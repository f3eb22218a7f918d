namespace TransferUI.ViewModel
{
    /// <summary>
    /// One voice memo.
    /// </summary>
    public class VoiceMemosDetailViewModel : ViewModelBase
    {
        public string Name { get; set; }

        /// <summary>
        /// The length in seconds.
        /// </summary>
        public double Time { get; set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// The length as m:ss.
        /// </summary>
        public string TimeText
        {
            get { return string.Format("{0}:{1:00}", (long)Time / 60, (long)Time % 60); }
        }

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
