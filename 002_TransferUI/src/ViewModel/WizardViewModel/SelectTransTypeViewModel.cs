using TransferUI.View.Wizard;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The "what to transfer" page.
    /// </summary>
    public class SelectTransTypeViewModel : ViewModelBase
    {
        /// <summary>
        /// The view showing this page, set when it loads.
        /// </summary>
        public SelectTransTypeContent _selectTransTypeContent;

        private bool _isCheckAllMedia;
        public bool IsCheckAllMedia
        {
            get { return _isCheckAllMedia; }
            set { _isCheckAllMedia = value; OnPropertyChanged("IsCheckAllMedia"); }
        }

        private bool _isCheckPlayListEnabled;
        public bool IsCheckPlayListEnabled
        {
            get { return _isCheckPlayListEnabled; }
            set { _isCheckPlayListEnabled = value; OnPropertyChanged("IsCheckPlayListEnabled"); }
        }

        private bool _isCheckRatingPlayCountEnabled;
        public bool IsCheckRatingPlayCountEnabled
        {
            get { return _isCheckRatingPlayCountEnabled; }
            set { _isCheckRatingPlayCountEnabled = value; OnPropertyChanged("IsCheckRatingPlayCountEnabled"); }
        }
    }
}
