using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's installed apps.
    /// </summary>
    public class ApplicationViewModel : ViewModelBase
    {
        public ApplicationViewModel(string identifyKey)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<ApplicationDetailViewModel> ApplicationCollection { get; private set; }

        /// <summary>
        /// True once the list has loaded.
        /// </summary>
        public bool IsLoadDate { get; private set; }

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

        public void ClearAppListSelect()
        {
            throw new NotImplementedException();
        }

        public void SetMainWidowToolBtn(bool isLoaded)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The apps' total size in bytes.
        /// </summary>
        public long GetAllAppSize(bool flag)
        {
            throw new NotImplementedException();
        }
    }
}
