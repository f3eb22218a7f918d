using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One left-menu node, filled from a MainMenuEntity.
    /// </summary>
    public class LeftMenuDetailViewModel : ViewModelBase
    {
        public LeftMenuDetailViewModel(MainMenuEntity entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The node's toolbar.
        /// </summary>
        public ObservableCollection<CommandViewModel> Commands { get; private set; }

        /// <summary>
        /// Imports files dropped on the node's page.
        /// </summary>
        public ICommand DropCommand { get; private set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public string IdentifyKey { get; private set; }

        public LeftTreeNodesEnum MenuResKey { get; private set; }

        public string MenuTitle { get; private set; }

        public bool IsCalculateFileCount { get; private set; }

        private Visibility _visibilityContentCount;
        public Visibility VisibilityContentCount
        {
            get { return _visibilityContentCount; }
            set { _visibilityContentCount = value; OnPropertyChanged("VisibilityContentCount"); }
        }

        private string _contentCount;
        public string ContentCount
        {
            get { return _contentCount; }
            set { _contentCount = value; OnPropertyChanged("ContentCount"); }
        }
    }
}
