using TransferUI.Utilities;
using TransferUI.View.Wizard;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The "what to transfer" page: all media or chosen media types, artists and albums; playlists;
    /// play counts and ratings.
    /// </summary>
    public class SelectTransTypeViewModel : ViewModelBase
    {
        private FinishViewModel _finishvm;

        /// <summary>
        /// The view showing this page, set when it loads.
        /// </summary>
        public SelectTransTypeContent _selectTransTypeContent;

        /// <summary>
        /// A page of the wizard's transfer pages; a change of choice updates their steps and buttons.
        /// </summary>
        public SelectTransTypeViewModel(FinishViewModel finishvm)
        {
            _finishvm = finishvm;
        }

        /// <summary>
        /// Whether all media is exported; otherwise the media-type page chooses.
        /// </summary>
        private bool _isCheckAllMedia;
        public bool IsCheckAllMedia
        {
            get { return _isCheckAllMedia; }
            set { _isCheckAllMedia = value; OnPropertyChanged("IsCheckAllMedia"); OnPropertyChanged("IsCheckSelectMedia"); _finishvm.ShowMenuCrumbsAndButton(); }
        }

        /// <summary>
        /// The other choice of the all-media radio pair: media chosen on the media-type page.
        /// </summary>
        public bool IsCheckSelectMedia
        {
            get { return !_isCheckAllMedia; }
            set { IsCheckAllMedia = !value; }
        }

        /// <summary>
        /// Whether playlists are exported (ticked); the playlist page then chooses them.
        /// </summary>
        private bool _isCheckPlayListEnabled;
        public bool IsCheckPlayListEnabled
        {
            get { return _isCheckPlayListEnabled; }
            set { _isCheckPlayListEnabled = value; OnPropertyChanged("IsCheckPlayListEnabled"); _finishvm.ShowMenuCrumbsAndButton(); }
        }

        /// <summary>
        /// Whether play counts and ratings go with the tracks (ticked); only a device keeps them.
        /// </summary>
        private bool _isCheckRatingPlayCountEnabled;
        public bool IsCheckRatingPlayCountEnabled
        {
            get { return _isCheckRatingPlayCountEnabled; }
            set { _isCheckRatingPlayCountEnabled = value; OnPropertyChanged("IsCheckRatingPlayCountEnabled"); }
        }

        public string AllMediaText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_TransType_AllMedia"); }
        }

        public string SelectMediaText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_TransType_SelectMedia"); }
        }

        public string PlayListsText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_TransType_PlayLists"); }
        }

        public string PlayCountsText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_TransType_PlayCounts"); }
        }
    }
}
