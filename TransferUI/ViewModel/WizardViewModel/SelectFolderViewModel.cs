/*
 * Holds the PC folder the transfer copies into, typed straight into FolderPath or picked in a
 * folder-browser dialog; each change notifies the view and has the finish page refresh its menu
 * crumbs and buttons.
 */
using System.Windows.Forms;
using System.Windows.Input;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The PC-folder page: the folder the files are copied into, typed or browsed for.
    /// </summary>
    public class SelectFolderViewModel : ViewModelBase
    {
        private FinishViewModel _finishvm;

        public SelectFolderViewModel(FinishViewModel finishvm)
        {
            _finishvm = finishvm;
        }

        /// <summary>
        /// Starts empty, so the folder page begins with no folder chosen.
        /// </summary>
        private string _folderPath = "";
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                OnPropertyChanged("FolderPath");
                _finishvm.ShowMenuCrumbsAndButton();
            }
        }

        public string FolderText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Folder_Title"); }
        }

        public string BrowseText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Folder_Browse"); }
        }

        /// <summary>
        /// Lets the user pick the folder.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                // Each read of the property builds a new command.
                return new RelayCommand((param) =>
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        // The dialog opens at the folder already chosen.
                        dialog.SelectedPath = FolderPath;
                        // Only OK replaces the path; a cancel leaves FolderPath and the buttons as
                        // they were.
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            FolderPath = dialog.SelectedPath;
                        }
                    }
                });
            }
        }
    }
}
