using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's voice memos.
    /// </summary>
    public class VoiceMemosViewModel : ViewModelBase
    {
        public VoiceMemosViewModel(string identifyKey)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<VoiceMemosDetailViewModel> VoiceMemosDetailCollection { get; private set; }

        private ICommand _dropCommand;
        public ICommand DropCommand
        {
            get { return _dropCommand; }
            set { _dropCommand = value; OnPropertyChanged("DropCommand"); }
        }

        public void CleanSelectItems()
        {
            throw new NotImplementedException();
        }

        public void ClearSelectVoiceMemos()
        {
            throw new NotImplementedException();
        }
    }
}
