using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ToolsHelper.SysLog;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// The restore logic: the connected devices that are not Wi-Fi-only, the backups made of the
    /// chosen one, and copying the chosen backup back to it.
    /// </summary>
    public class RestoreViewModel : ViewModelBase
    {
        private RestoreWindow _window;

        public RestoreViewModel(RestoreWindow window)
        {
            _window = window;
            MainWindowViewModel mainViewModel = DeviceViewModel.getInstence().MainWindowViewModel;
            this.Devices = new ObservableCollection<TabHeaderViewModel>(
                mainViewModel.TabButtonControlList.Where(t => !t.IsiTunesLib && !t.IsNoConnect && t.VisibilityWifi != Visibility.Visible));
            this.SelectedDevice = this.Devices.FirstOrDefault();
        }

        /// <summary>
        /// The label of the device list.
        /// </summary>
        public string DeviceText
        {
            get { return LanguageResManager.GetResourceValue("Restore_Device_Text"); }
        }

        /// <summary>
        /// The label of the backup list.
        /// </summary>
        public string BackupText
        {
            get { return LanguageResManager.GetResourceValue("Restore_Backup_Text"); }
        }

        /// <summary>
        /// The caption of the restore button.
        /// </summary>
        public string RestoreText
        {
            get { return LanguageResManager.GetResourceValue("Restore_Button"); }
        }

        /// <summary>
        /// The caption of the cancel button.
        /// </summary>
        public string CancelText
        {
            get { return LanguageResManager.GetResourceValue("Dialog_Cancel"); }
        }

        /// <summary>
        /// The device tabs that can be restored.
        /// </summary>
        public ObservableCollection<TabHeaderViewModel> Devices { get; private set; }

        private TabHeaderViewModel _selectedDevice;

        /// <summary>
        /// The chosen device; choosing one lists its backups.
        /// </summary>
        public TabHeaderViewModel SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                _selectedDevice = value;
                OnPropertyChanged("SelectedDevice");
                ObservableCollection<string> files = new ObservableCollection<string>();
                IPod ipod = GetSelectedIPod();
                if (ipod != null)
                {
                    foreach (string file in DBFileBackUp.getInstence().GetBackupFiles(ipod.DeviceInfo.SerialNumber))
                    {
                        files.Add(file);
                    }
                }
                this.BackupFiles = files;
                this.SelectedBackupFile = null;
            }
        }

        private ObservableCollection<string> _backupFiles;

        /// <summary>
        /// The backups of the chosen device, newest first.
        /// </summary>
        public ObservableCollection<string> BackupFiles
        {
            get { return _backupFiles; }
            set { _backupFiles = value; OnPropertyChanged("BackupFiles"); }
        }

        private string _selectedBackupFile;

        /// <summary>
        /// The chosen backup.
        /// </summary>
        public string SelectedBackupFile
        {
            get { return _selectedBackupFile; }
            set { _selectedBackupFile = value; OnPropertyChanged("SelectedBackupFile"); }
        }

        /// <summary>
        /// Copies the chosen backup back to the chosen device and closes the window.
        /// </summary>
        public ICommand RestoreCommand
        {
            get
            {
                return new RelayCommand((param) => Restore());
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((param) => _window.Close());
            }
        }

        private IPod GetSelectedIPod()
        {
            if (_selectedDevice == null)
            {
                return null;
            }
            return CIPodManager.getInstence().GetCIPodByKey(_selectedDevice.DeviceIdentity);
        }

        private void Restore()
        {
            IPod ipod = GetSelectedIPod();
            if (ipod == null || string.IsNullOrEmpty(this.SelectedBackupFile))
            {
                CommonTool.NoSelectMessage(LanguageResManager.GetResourceValue("Restore_Select_Backup"));
                return;
            }
            try
            {
                DBFileBackUp.getInstence().RestoreDBFile(ipod, this.SelectedBackupFile);
                _window.Close();
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                CommonTool.NoSelectMessage(LanguageResManager.GetResourceValue("Restore_Failed"));
            }
        }
    }
}
