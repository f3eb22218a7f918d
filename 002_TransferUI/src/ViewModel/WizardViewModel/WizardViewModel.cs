using System;
using System.Collections.Generic;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The export wizard. Pages[0] is SelectExportViewModel and Pages[1] FinishViewModel.
    /// </summary>
    public class WizardViewModel : ViewModelBase
    {
        public List<ViewModelBase> Pages { get; private set; }

        private ViewModelBase _currentView;
        public ViewModelBase CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; OnPropertyChanged("CurrentView"); }
        }
    }
}
