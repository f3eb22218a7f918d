using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ToolsHelper.SysLog;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's installed apps. The constructor may run on a worker thread: it only reads the
    /// device.
    /// </summary>
    public class ApplicationViewModel : ViewModelBase
    {
        private string _identifyKey;

        public ApplicationViewModel(string identifyKey)
        {
            _identifyKey = identifyKey;
            ApplicationCollection = new ObservableCollection<ApplicationDetailViewModel>();
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identifyKey);
                if (ipod != null)
                {
                    foreach (DeviceApp app in ipod.Applications)
                    {
                        ApplicationCollection.Add(new ApplicationDetailViewModel { AppName = app.Name, Version = app.Version, Size = app.Bytes });
                    }
                    IsLoadDate = true;
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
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

        /// <summary>
        /// Clears the selection of every row.
        /// </summary>
        public void CleanSelectItems()
        {
            ClearAppListSelect();
        }

        /// <summary>
        /// Clears the selection of every row.
        /// </summary>
        public void ClearAppListSelect()
        {
            foreach (ApplicationDetailViewModel app in ApplicationCollection)
            {
                app.IsSelected = false;
            }
        }

        /// <summary>
        /// Shows the Applications node's commands in the main toolbar once the list has loaded,
        /// and none before.
        /// </summary>
        public void SetMainWidowToolBtn(bool isLoaded)
        {
            ObservableCollection<CommandViewModel> commands = null;
            ObservableCollection<LeftMenuDetailViewModel> menu;
            if (isLoaded && DeviceViewModel.getInstence().DictionaryLeftMenu != null && DeviceViewModel.getInstence().DictionaryLeftMenu.TryGetValue(_identifyKey, out menu))
            {
                LeftMenuDetailViewModel node = menu.FirstOrDefault(m => m.MenuResKey == LeftTreeNodesEnum.Category_Applications);
                if (node != null)
                {
                    commands = node.Commands;
                }
            }
            DeviceViewModel.getInstence().MainWindowViewModel.Commands = commands;
        }

        /// <summary>
        /// The apps' total size in bytes; with selectedOnly true, of the selected apps only.
        /// </summary>
        public long GetAllAppSize(bool selectedOnly)
        {
            return ApplicationCollection.Where(a => !selectedOnly || a.IsSelected).Sum(a => a.Size);
        }
    }
}
