using System;
using System.Collections.Generic;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The transfer pages and the export itself.
    /// </summary>
    public class FinishViewModel : ViewModelBase
    {
        public List<ViewModelBase> Pages { get; private set; }

        private bool _isNextEnabled;
        public bool IsNextEnabled
        {
            get { return _isNextEnabled; }
            set { _isNextEnabled = value; OnPropertyChanged("IsNextEnabled"); }
        }

        public void CreatePages(bool isiTunesLib)
        {
            throw new NotImplementedException();
        }

        public void InitFinishData()
        {
            throw new NotImplementedException();
        }

        public void ShowMenuCrumbsAndButton()
        {
            throw new NotImplementedException();
        }
    }
}
