using System;
using System.Collections.Generic;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The export wizard. Pages[0] is SelectExportViewModel and Pages[1] FinishViewModel.
    /// </summary>
    public class WizardViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the wizard, owned by the main window, exporting from a device (its identity) or
        /// from the library.
        /// </summary>
        public static void ShowWizard(iWizardOpenSource source, string deviceIdentity)
        {
            throw new NotImplementedException();
        }

        public List<ViewModelBase> Pages { get; private set; }

        private ViewModelBase _currentView;
        public ViewModelBase CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; OnPropertyChanged("CurrentView"); }
        }
    }
}
