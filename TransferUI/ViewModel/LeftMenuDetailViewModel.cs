using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One left-menu node, filled from a MainMenuEntity. Its toolbar commands act on the page view
    /// model cached for the node in DeviceViewModel.
    /// </summary>
    public class LeftMenuDetailViewModel : ViewModelBase
    {
        public LeftMenuDetailViewModel(MainMenuEntity entity)
        {
            IdentifyKey = entity.IdentifyKey;
            MenuTitle = entity.TitleName;
            MenuResKey = entity.ResKeyName;
            MenuIcon = entity.MenuIcon;
            IsCalculateFileCount = entity.IsCalculate;
            _isSelected = entity.SelectMenu;
            _contentCount = entity.FilesCount;
            _visibilityContentCount = entity.VisibilityFileCount;
            Commands = new ObservableCollection<CommandViewModel>();

            switch (MenuResKey)
            {
                case LeftTreeNodesEnum.Category_Playlist:
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Refresh"), new RelayCommand((param) => WithPage<PlayListViewModel>(p => p.RefreshMasterplayListvm()))));
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_NewPlaylist"), new RelayCommand((param) => WithPage<PlayListViewModel>(p => p.NewPlayList()))));
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_RenamePlaylist"), new RelayCommand((param) => WithPage<PlayListViewModel>(p => p.RenamePlayList()))));
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Export"), new RelayCommand((param) => TransferUI.ViewModel.WizardViewModel.WizardViewModel.ShowWizard(iWizardOpenSource.iPodOpen, IdentifyKey))));
                    break;
                case LeftTreeNodesEnum.Category_Music:
                case LeftTreeNodesEnum.Category_Movies:
                case LeftTreeNodesEnum.Category_TVShow:
                case LeftTreeNodesEnum.Category_MusicVideo:
                case LeftTreeNodesEnum.Category_PodCasts:
                case LeftTreeNodesEnum.Category_iTunesU:
                case LeftTreeNodesEnum.Category_iBooks:
                case LeftTreeNodesEnum.Category_Audiobook:
                case LeftTreeNodesEnum.Category_Ringtone:
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Refresh"), new RelayCommand((param) => WithPage<MediaListViewModel>(p => p.Refresh()))));
                    Commands.Add(new CommandViewModel(LanguageResManager.GetResourceValue("Command_Export"), new RelayCommand((param) => TransferUI.ViewModel.WizardViewModel.WizardViewModel.ShowWizard(iWizardOpenSource.iPodOpen, IdentifyKey))));
                    DropCommand = new RelayCommand((param) => WithPage<MediaListViewModel>(p => p.ImportFiles(param as string[])));
                    break;
            }
        }

        /// <summary>
        /// Runs an action on this node's cached page view model, when the page has been shown.
        /// </summary>
        private void WithPage<T>(System.Action<T> action) where T : ViewModelBase
        {
            Dictionary<string, Dictionary<string, ViewModelBase>> pages = DeviceViewModel.getInstence().DictionaryDeviceControl;
            Dictionary<string, ViewModelBase> devicePages;
            ViewModelBase page;
            if (pages != null && pages.TryGetValue(IdentifyKey, out devicePages) && devicePages.TryGetValue(MenuTitle, out page) && page is T)
            {
                action((T)page);
            }
        }

        /// <summary>
        /// The node's toolbar.
        /// </summary>
        public ObservableCollection<CommandViewModel> Commands { get; private set; }

        /// <summary>
        /// Imports files dropped on the node's page (the parameter is the file paths).
        /// </summary>
        public ICommand DropCommand { get; private set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// The identity of the node's device.
        /// </summary>
        public string IdentifyKey { get; private set; }

        public LeftTreeNodesEnum MenuResKey { get; private set; }

        /// <summary>
        /// The localized title; also the key of the node's page in DeviceViewModel.
        /// </summary>
        public string MenuTitle { get; private set; }

        /// <summary>
        /// The path of the node's icon.
        /// </summary>
        public string MenuIcon { get; private set; }

        /// <summary>
        /// Whether the node shows an item count.
        /// </summary>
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
