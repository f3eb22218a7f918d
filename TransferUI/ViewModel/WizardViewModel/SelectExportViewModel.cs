/*
 * View model for the wizard step where the user picks where to export: an iTunes library, a PC
 * folder or another device. Its constructors fill the title texts from language resources and
 * choose the button style names from the running product and from whether the wizard was opened
 * for a device. Each button command calls ExportWinzard, which records the choice on the shared
 * WinzardStepManager, prepares the FinishViewModel held at index 1 of the wizard's pages and makes
 * it the current view. SetToDevicesButton is not called here and depends on ToDeviceIsEnabled
 * being set first.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.IO;
using System.Management;
using TransferUI.View.Wizard;
using TransferUI.ViewModel;
using ToolsHelper.RegisterInfo;
using ToolsHelper;
using System.IO.Ports;
using ToolsHelper.LicenseKeyHelper;
using TransferUI.Entity.Wizard;
using ToolsHelper.SysLog;
using System.Windows;
using TransferUI.Utilities;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.Parsers.iTunesDB;
using iTunesAnalyze.Executer;
using iTunesAnalyze.Entity;

namespace TransferUI.ViewModel.WizardViewModel
{
    public class SelectExportViewModel : ViewModelBase
    {

        /// <summary>
        /// Null when built with the parameterless constructor, in which case ExportWinzard only
        /// records the wizard type.
        /// </summary>
        private WizardViewModel _wizardvm;

        /// <summary>
        /// 主界面对象
        /// </summary>
        public SelectExportView _selectExportObj = null;

        /// <summary>
        /// Set only by the three-argument constructor and passed to FinishViewModel.CreatePages
        /// when the finish pages are first built.
        /// </summary>
        private bool _isiTunesLib = false;

        /// <summary>
        /// Starts true; SetToDevicesButton reads it to pick between the normal and the
        /// "Enabled"-suffixed style names.
        /// </summary>
        private bool _toDeviceIsEnabled = true;
        public bool ToDeviceIsEnabled
        {
            get { return _toDeviceIsEnabled; }
            set
            {
                _toDeviceIsEnabled = value;
                base.OnPropertyChanged("ToDeviceIsEnabled");
            }
        }

        private bool _isCheckPlayList;
        public bool IsCheckPlayList
        {
            get { return _isCheckPlayList; }
            set
            {
                _isCheckPlayList = value;
                base.OnPropertyChanged("IsCheckPlayList");
            }
        }

        private bool _isCheckRatingList;
        public bool IsCheckRatingList
        {
            get { return _isCheckRatingList; }
            set
            {
                _isCheckRatingList = value;
                base.OnPropertyChanged("IsCheckRatingList");
            }
        }
        /// <summary>
        /// iTunesLib是否可见
        /// </summary>
        private Visibility _toiTunesLibVisibility;
        public Visibility ToiTunesLibVisibility
        {
            get { return _toiTunesLibVisibility; }
            set
            {
                _toiTunesLibVisibility = value;
                base.OnPropertyChanged("ToiTunesLibVisibility");
            }
        }

        private iWizardOpenSource _iwizardopensource;

        private string _toiTunesStyle = "ExportToiTunes";
        public string ToiTunesStyle
        {
            get { return _toiTunesStyle; }
            set
            {
                _toiTunesStyle = value;
                base.OnPropertyChanged("ToiTunesStyle");
            }
        }

        private string _toPcStyle = "ExportToPc_device";
        public string ToPcStyle
        {
            get { return _toPcStyle; }
            set
            {
                _toPcStyle = value;
                base.OnPropertyChanged("ToPcStyle");
            }
        }

        private string _toDevices = "ExportToDevices";
        public string ToDevices
        {
            get { return _toDevices; }
            set
            {
                _toDevices = value;
                base.OnPropertyChanged("ToDevices");
            }
        }

        private string _titleTips = "";
        public string TitleTips
        {
            get { return _titleTips; }
            set
            {
                _titleTips = value;
                base.OnPropertyChanged("TitleTips");
            }
        }

        private string _titleChildTips = "";
        public string TitleChildTips
        {
            get { return _titleChildTips; }
            set
            {
                _titleChildTips = value;
                base.OnPropertyChanged("TitleChildTips");
            }
        }

        private ICommand _toiTunesBtnCommand;
        public ICommand ToiTunesBtnCommand
        {
            get
            {
                // Each read of the property returns a new command whose action exports to the
                // iTunes library.
                return new RelayCommand((param) =>
                {      
                    ExportWinzard(WinzardType.iTunes_Library);         
                });
            }
            set { _toiTunesBtnCommand = value; }
        }
        private ICommand _toPcBtnCommand;
        public ICommand ToPcBtnCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    ExportWinzard(WinzardType.PC_Folder);
                });
            }
            set { _toPcBtnCommand = value; }
        }
        private ICommand _toDeviceBtnCommand;
        public ICommand ToDeviceBtnCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    ExportWinzard(WinzardType.Other_Device);
             
                });
            }
            set { _toDeviceBtnCommand = value; }
        }
        /// <summary>
        /// The view model of a SelectExportView made without a wizard; its commands do nothing.
        /// </summary>
        public SelectExportViewModel()
        {
        }

        /// <summary>
        /// Keeps the iTunes library choice visible; the three-argument constructor collapses it
        /// instead.
        /// </summary>
        public SelectExportViewModel(WizardViewModel wizardvm, iWizardOpenSource iWizardOpen)
        {            
            _wizardvm = wizardvm;
            _iwizardopensource = iWizardOpen;
            ToiTunesLibVisibility = Visibility.Visible;
            SetWelComeTitle(iWizardOpen);
            SetiTunesLibButton();
            SetToPcButton(iWizardOpen);

        }
        public SelectExportViewModel(WizardViewModel wizardvm,bool isiTunesWizard, iWizardOpenSource iWizardOpen)
        {
            _wizardvm = wizardvm;
            _iwizardopensource = iWizardOpen;
            _isiTunesLib = isiTunesWizard;
            ToiTunesLibVisibility = Visibility.Collapsed;
            SetWelComeTitle(iWizardOpen);
            SetiTunesLibButton();
            SetToPcButton(iWizardOpen);
        }
        /// <summary>
        /// For a device-opened wizard the title needs a device identity that resolves to a
        /// connected device; if either is missing both titles stay empty, while any other open
        /// source gets the fixed iTunes title only.
        /// </summary>
        private void SetWelComeTitle(iWizardOpenSource iWizardOpen)
        {
            if (iWizardOpen == iWizardOpenSource.iPodOpen)
            {
                string deviceIdentify = WinzardStepManager.getInstence().DeviceIdentity;
                if (!string.IsNullOrEmpty(deviceIdentify))
                {
                    IPod ipod = CIPodManager.getInstence().GetCIPodByKey(deviceIdentify);
                    if (ipod != null)
                    {
                        // The resource holds two format strings separated by "|": the first
                        // becomes the title and the second the subtitle, each formatted with the
                        // device name, e.g. "A {0}|B {0}" with name "X" gives "A X" and "B X".
                        string[] resourcevalues = LanguageResManager.GetResourceValue("iWizard_SelectExport_Device_Title").Split('|');
                        if (resourcevalues != null && resourcevalues.Count() > 0)
                        {
                            TitleTips = string.Format(resourcevalues[0], ipod.DeviceInfo.DeviceName);
                            TitleChildTips = string.Format(resourcevalues[1], ipod.DeviceInfo.DeviceName);
                        }
                    }
                }
            }
            else
            {
                TitleTips = LanguageResManager.GetResourceValue("iWizard_SelectExport_iTunes_Title");
            }
        }
        /// <summary>
        /// Chooses the iTunes button style from whether a library file exists and from the product;
        /// products other than the two checked keep the default "ExportToiTunes".
        /// </summary>
        private void SetiTunesLibButton()
        {
            SoftwareInfo swInfo = SoftwareInfo.getInstence();
            // CheckiTunesLib also stores its result on WinzardStepManager, so this runs for every
            // product even when no style is changed.
            if (CheckiTunesLib())
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    ToiTunesStyle = "ExportiPodToiTunes";
                }
                else if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PodTrans)
                {
                    ToiTunesStyle = "ExportToiTunes";
                }
            }
            else
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    ToiTunesStyle = "ExportiPodToiTunesNoLib";
                }
                else if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PodTrans)
                {
                    ToiTunesStyle = "ExportToiTunesNoLib";
                }
            }
        }
        /// <summary>
        /// A device-opened wizard uses the "_device" style variants and any other source the
        /// "_iTunes" ones; products other than the two checked keep the default
        /// "ExportToPc_device".
        /// </summary>
        private void SetToPcButton(iWizardOpenSource iWizardOpen)
        {
            SoftwareInfo swInfo = SoftwareInfo.getInstence();
            if (iWizardOpen == iWizardOpenSource.iPodOpen)
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    ToPcStyle = "ExportiPod_ToPc_device";
                }
                else if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PodTrans)
                {
                    ToPcStyle = "ExportToPc_device";
                }
            }
            else
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    ToPcStyle = "ExportiPod_ToPc_iTunes";
                }
                else if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PodTrans)
                {
                    ToPcStyle = "ExportToPc_iTunes";
                }
            }
        }
        /// <summary>
        /// Picks one of eight style names from three inputs: the open source, whether the product
        /// is one of the two listed, and ToDeviceIsEnabled, e.g. a device-opened wizard, an
        /// unlisted product and a disabled button give "ExportToDevicesEnabled".
        /// </summary>
        public void SetToDevicesButton()
        {
            SoftwareInfo swInfo = SoftwareInfo.getInstence();
            if (_iwizardopensource == iWizardOpenSource.iPodOpen)
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PhoneTrans || swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    if (this.ToDeviceIsEnabled)
                        ToDevices = "ExportToPod";
                    else
                        ToDevices = "ExportToPodEnabled";
                }
                else
                {
                    if (this.ToDeviceIsEnabled)
                        ToDevices = "ExportToDevices";
                    else
                        ToDevices = "ExportToDevicesEnabled";
                }
            }
            else
            {
                if (swInfo.ProgramBaseInfo.AppName == AppNameEnum.PhoneTrans || swInfo.ProgramBaseInfo.AppName == AppNameEnum.AppTrans)
                {
                    if (this.ToDeviceIsEnabled)
                        ToDevices = "ExportToPodiTunes";
                    else
                        ToDevices = "ExportToPodiTunesEnabled";
                }
                else
                {
                    if (this.ToDeviceIsEnabled)
                        ToDevices = "ExportToDevicesiTunes";
                    else
                        ToDevices = "ExportToDevicesiTunesEnabled";
                }

            }
        }
        /// <summary>
        /// 设置导出向导的类型
        /// </summary>
        /// <param name="winzardtype"></param>
        private void ExportWinzard(WinzardType winzardtype)
        {
            // The wizard type is recorded first, even when no wizard view model is present.
            WinzardStepManager.getInstence().WinzardType = winzardtype;
            if (_wizardvm != null && _wizardvm.Pages != null && _wizardvm.Pages.Count > 0)
            {
                // The finish step is expected at index 1 of the wizard's pages.
                FinishViewModel fivm = _wizardvm.Pages[1] as FinishViewModel;
                if (fivm != null)
                {
                    // Finish pages are built only once and reused, so _isiTunesLib affects only
                    // the first export choice made with a given FinishViewModel.
                    if (fivm.Pages == null || fivm.Pages.Count == 0)
                    {
                        //创建FinishView里面的page，用于索引
                        fivm.CreatePages(_isiTunesLib);
                    }
                }
                // Finish data is reset on every choice, before the first page is prepared below.
                fivm.InitFinishData();
                switch (winzardtype)
                {
                    // Library and PC exports start at the transfer-type page with all media
                    // checked and the playlist and rating options enabled.
                    case WinzardType.iTunes_Library:
                        //默认创建的Item都为true
                        SelectTransTypeViewModel stvm1 = fivm.Pages[0] as SelectTransTypeViewModel;
                        if (stvm1 != null)
                        {
                            stvm1.IsCheckAllMedia = true;
                            stvm1.IsCheckPlayListEnabled = true;
                            stvm1.IsCheckRatingPlayCountEnabled = true;
                        }
                        WinzardStepManager.getInstence().RecordWinzardStep = WinzardStep.TransTypeView;
                        fivm.IsNextEnabled = true;
                        _wizardvm.CurrentView = fivm;
                        break;
                    case WinzardType.PC_Folder:
                        //默认创建的Item都为true
                        SelectTransTypeViewModel stvm2 = fivm.Pages[0] as SelectTransTypeViewModel;
                        if (stvm2 != null)
                        {
                            stvm2.IsCheckAllMedia = true;
                            stvm2.IsCheckPlayListEnabled = true;
                            stvm2.IsCheckRatingPlayCountEnabled = true;
                        }
                        WinzardStepManager.getInstence().RecordWinzardStep = WinzardStep.TransTypeView;
                        fivm.IsNextEnabled = true;
                        _wizardvm.CurrentView = fivm;
                        break;
                    // A device export goes to device selection first and leaves the transfer-type
                    // page as it is.
                    case WinzardType.Other_Device:
                        WinzardStepManager.getInstence().RecordWinzardStep = WinzardStep.DeviceSelect;
                        fivm.IsNextEnabled = true;
                        _wizardvm.CurrentView = fivm;
                        break;
                    default:
                        break;
                }
                //ShowMenu
                fivm.ShowMenuCrumbsAndButton();
            }
        }

        /// <summary>
        /// 检测Library文件
        /// </summary>
        /// <returns></returns>
        private bool CheckiTunesLib()
        {
            bool isExistiTunes = false;
            // Looks for the library file under an "iTunes" subfolder of the music folder reported
            // by UtilTool, e.g. "<music folder>\iTunes\iTunes Library.itl".
            if (!File.Exists(iTunesAnalyze.Util.UtilTool.ReadiTunesMuiscFolder() + @"\iTunes\iTunes Library.itl"))
            {
                isExistiTunes = false;
                WinzardStepManager.getInstence().IsExistiTunes = false;
            }
            else
            {
                isExistiTunes = true;
                // The result is mirrored on the shared WinzardStepManager so later wizard steps
                // can read it without checking the file again.
                WinzardStepManager.getInstence().IsExistiTunes = true;
            }
            return isExistiTunes;
        }
    }
}
