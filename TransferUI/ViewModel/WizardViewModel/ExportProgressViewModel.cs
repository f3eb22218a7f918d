/*
 * Holds the progress page's bindable state for one export: Start resets it for a total, ShowTrack
 * is called as each track begins, and ShowResult fills in the summary. Every setter raises
 * PropertyChanged, so each call updates the page. Start must come first, because ShowTrack and
 * ShowResult both read ProgressMaximum.
 */
using System.Collections.Generic;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The last page: the export's progress, then how many tracks were exported and which failed.
    /// </summary>
    public class ExportProgressViewModel : ViewModelBase
    {
        private int _progressMaximum;
        public int ProgressMaximum
        {
            get { return _progressMaximum; }
            set { _progressMaximum = value; OnPropertyChanged("ProgressMaximum"); }
        }

        private int _progressValue;
        public int ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; OnPropertyChanged("ProgressValue"); }
        }

        private string _progressText = "";
        public string ProgressText
        {
            get { return _progressText; }
            set { _progressText = value; OnPropertyChanged("ProgressText"); }
        }

        private string _resultText = "";
        public string ResultText
        {
            get { return _resultText; }
            set { _resultText = value; OnPropertyChanged("ResultText"); }
        }

        private string _failedTitle = "";
        public string FailedTitle
        {
            get { return _failedTitle; }
            set { _failedTitle = value; OnPropertyChanged("FailedTitle"); }
        }

        private List<string> _failedTracks = new List<string>();
        public List<string> FailedTracks
        {
            get { return _failedTracks; }
            set { _failedTracks = value; OnPropertyChanged("FailedTracks"); }
        }

        /// <summary>
        /// Clears the page for an export of the given number of tracks.
        /// </summary>
        public void Start(int total)
        {
            ProgressMaximum = total;
            ProgressValue = 0;
            ProgressText = "";
            ResultText = "";
            FailedTitle = "";
            FailedTracks = new List<string>();
        }

        /// <summary>
        /// Shows the track being exported, counted from 1.
        /// </summary>
        public void ShowTrack(int position, string title)
        {
            // The bar counts finished tracks, so the track now being exported is not counted yet:
            // for position 3 of 10 the bar shows 2 of 10 while the text names track 3.
            ProgressValue = position - 1;
            ProgressText = string.Format(LanguageResManager.GetResourceValue("iWizard_Export_Progress"), position, ProgressMaximum, title);
        }

        /// <summary>
        /// Shows how many tracks were exported and what failed.
        /// </summary>
        public void ShowResult(int exported, List<string> failed)
        {
            // The bar is filled even when some tracks failed; the exported count against the total
            // goes into ResultText instead.
            ProgressValue = ProgressMaximum;
            ProgressText = "";
            ResultText = string.Format(LanguageResManager.GetResourceValue("iWizard_Export_Result"), exported, ProgressMaximum);
            FailedTitle = failed.Count > 0 ? LanguageResManager.GetResourceValue("iWizard_Export_Failed") : "";
            // Copies the list, so later changes to the caller's list do not reach the page, and
            // the new instance makes the setter raise PropertyChanged for the binding.
            FailedTracks = new List<string>(failed);
        }
    }
}
