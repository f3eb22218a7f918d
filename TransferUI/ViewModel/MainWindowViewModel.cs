using System.Collections;
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.ConfigerPlists;
using ImobiePodLib.Databinding;
using ImobiePodLib.Exceptions;
using ImobiePodLib.Parsers;
using ImobiePodLib.Parsers.iTunesDB;
using ImobiePodLib.Parsers.Photos;
using ImobiePodLib.IPodDevice.FileSystems;
using IPhoneConnector;
using TransferUI.Utilities;
using TransferUI.View;
using TransferUI.View.Dialog;
using TransferUI.View.Windows;
using TransferUI.Model.Entity;
using TransferUI.ViewModel.ShareViewModel;
using ToolsHelper;
using TransferUI.Controls;
using ToolsHelper.Tool;
using ToolsHelper.RegisterInfo;
using ToolsHelper.SysLog;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// 视图"MainWindow"的模型
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// 表格动画
        /// </summary>
        private Storyboard storyboard = null;

        /// <summary>
        /// 标题列表高度
        /// </summary>
        private int RowHeight = 34;

        /// <summary>
        /// 媒体列表加载
        /// </summary>
        private bool IsLoadMedia = false;

        /// <summary>
        /// 判断设备列表是否加载完成
        /// </summary>
        public bool IsLoadFirstTab = false;

        /// <summary>
        /// 判断是否需要检查更新
        /// </summary>
        public UpdateViewModel updateVm = null;

        /// <summary>
        /// 关闭最后一个Tab标识
        /// </summary>
        public bool IsCloseLastTab = false;


        /// <summary>
        /// Tab锁，详细信息等信息通过多线程来加载
        /// </summary>
        public object TabLocker = new object();


        /// <summary>
        /// 主窗口标题
        /// </summary>
        private string _windowTitle= "";

        /// <summary>
        /// 获取主窗口标题
        /// </summary>
        public string WindowTitle
        {
            get { return _windowTitle; }
            set
            {
                // Raising the change by name lets the window caption binding refresh. The
                // constructor writes it once, from CommonTool.SetWindowTitle, after the menu
                // titles are set.
                _windowTitle = value;
                OnPropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// 左侧菜单宽度
        /// </summary>
        private double _leftMenuWidth = 198;

        /// <summary>
        /// 获取左侧菜单宽度
        /// </summary>
        public double LeftMenuWidth
        {
            get { return _leftMenuWidth; }
            set
            {
                // Starts at 198. No method in this class writes the property, so the menu edge
                // moves only when code outside the class assigns it.
                _leftMenuWidth = value;
                OnPropertyChanged("LeftMenuWidth");
            }
        }

        /// <summary>
        /// Tab切换面板可视性
        /// </summary>
        private Visibility _tabSwitchPanel = Visibility.Collapsed;

        /// <summary>
        /// 获取Tab切换面板可视性
        /// </summary>
        public Visibility TabSwitchPanel
        {
            get { return _tabSwitchPanel; }
            set
            {
                // Two places write this. CreateDeviceTabInfo shows the panel once more than four
                // tabs already exist and hides it otherwise. CheckVisibleTabHeader shows it
                // whenever at least one header is collapsed and hides it when every header fits.
                _tabSwitchPanel = value;
                OnPropertyChanged("TabSwitchPanel");
            }
        }

        /// <summary>
        /// 判断Tab头左侧切换键是否可用
        /// </summary>
        private bool _tabLeftBtnEnabled = false;

        /// <summary>
        /// 获取判断Tab头左侧切换键是否可用
        /// </summary>
        public bool TabLeftBtnEnabled
        {
            get { return _tabLeftBtnEnabled; }
            set
            {
                // Cleared by RoutinelyShowTab and SelectFirstTab and set by SelectLastTab and
                // SelectOthersTab. SwitchLeftCommand turns it off when scrolling reaches index 1,
                // the slot next to the library tab, and SwitchRightCommand turns it on when the
                // window scrolls right.
                _tabLeftBtnEnabled = value;
                OnPropertyChanged("TabLeftBtnEnabled");
            }
        }

        /// <summary>
        /// 判断Tab头右侧切换键是否可用
        /// </summary>
        private bool _tabRightBtnEnabled = true;

        /// <summary>
        /// 获取判断Tab头右侧切换键是否可用
        /// </summary>
        public bool TabRightBtnEnabled
        {
            get { return _tabRightBtnEnabled; }
            set
            {
                // Starts true. SwitchRightCommand clears it when the selection reaches the last
                // list entry, and SwitchLeftCommand sets it again as soon as the window scrolls
                // left.
                _tabRightBtnEnabled = value;
                OnPropertyChanged("TabRightBtnEnabled");
            }
        }

        /// <summary>
        /// 主窗口图标
        /// </summary>
        private String _windowIcon = "";

        /// <summary>
        /// 获取窗口图标
        /// </summary>
        public String WindowIcon
        {
            get { return _windowIcon; }
            set
            {
                // Filled in the constructor from CommonTool.LoadWindowIcon inside the shared try
                // block, so a load that throws leaves the initial value in place.
                _windowIcon = value;
                OnPropertyChanged("WindowIcon");
            }
        }

        /// <summary>
        /// 启动的对应iTunes类型
        /// </summary>
        private DowniTunesType _downiTunes;

        /// <summary>
        /// 首次界面加载的时候，第二个视图为展示媒体列表界面
        /// </summary>
        public SplashWindow splashwindow;


        /// <summary>
        /// 一个设备的ViewModel
        /// 切记不可修改为Object{}对象,必须保持对象的单例模式
        /// </summary>
        private DeviceViewModel _devicesViewModel;

        /// <summary>
        /// 获取一个设备的ViewModel
        /// </summary>
        public DeviceViewModel DevicesViewModel
        {
            get { return _devicesViewModel; }
            // Setting raises no change notification. LoadCheckUpdateSoftware assigns the
            // DeviceViewModel singleton here. ChangeToDevicePage, CreateSoftWareMainMenu and
            // ChangeLeftMenu test for null before using it; most other device methods read it
            // directly.
            set { _devicesViewModel = value; }
        }


        /// <summary>
        /// 颜色阴影Border
        /// </summary>
        private Border _opacityNoConnectBorder;

        /// <summary>
        /// 获取颜色阴影Border
        /// </summary>
        public Border OpacityNoConnectBorder
        {
            get { return _opacityNoConnectBorder; }
            // Setting raises no change notification. NoConnectOpacityAnimation, SpecialSwicthTab
            // and ChangeToDevicePage test the border for null and skip their overlay work while it
            // is unset.
            set { _opacityNoConnectBorder = value; }
        }

        /// <summary>
        /// 没有连接可视性
        /// </summary>
        private Visibility _noConnectPanelVisibility;

        /// <summary>
        /// 获取没有连接面板可视性
        /// </summary>
        public Visibility NoConnectPanelVisibility
        {
            get { return _noConnectPanelVisibility; }
            set
            {
                // Shown by StructureNoConnectView, by CreateDeviceTabInfo for a placeholder and by
                // the placeholder branch of OnTabHeaderViewModelPropertyChanged. The library
                // branch of that handler hides it.
                _noConnectPanelVisibility = value;
                OnPropertyChanged("NoConnectPanelVisibility");
            }
        }

        /// <summary>
        /// 加载显示Control
        /// </summary>
        private UserControl _loadControl;

        /// <summary>
        /// 获取或设置加载显示Control
        /// </summary>
        public UserControl LoadControl
        {
            get { return _loadControl; }
            set
            {
                // The page shown in the content area. ChangeToDevicePage polls it for a
                // DeviceInfoView to tell when the device home page is ready. Both selection
                // handlers test it for a SettingView, so the settings of the page being left can
                // be applied before the switch.
                _loadControl = value;
                OnPropertyChanged("LoadControl");
            }
        }

        /// <summary>
        /// 导航控件
        /// </summary>
        private RowDefinition _navRowPanel;

        /// <summary>
        /// 获取导航控件
        /// </summary>
        public RowDefinition NavRowPanel
        {
            get { return _navRowPanel; }
            set
            {
                // The navigation row under the tabs. Code sets its Height to 0 to hide the column
                // header bar, or to RowHeight (34) to show it. Every method except the Summary
                // branch of ChangeLeftMenu reads the row without a null check, so the view has to
                // assign it before any menu or overlay switch.
                _navRowPanel = value;
                OnPropertyChanged("NavRowPanel");
            }
        }

        /// <summary>
        /// 底部按钮控制栏
        /// </summary>
        private ContentControl _controlControl;

        /// <summary>
        /// 获取底部按钮控制栏
        /// </summary>
        public ContentControl ControlControl
        {
            get { return _controlControl; }
            set { _controlControl = value; }
        }

        /// <summary>
        /// 当前列表布局
        /// </summary>
        private ViewLayout currViewlayout;

        /// <summary>
        /// 获取当前列表布局
        /// </summary>
        public ViewLayout CurrViewlayout
        {
            get { return currViewlayout; }
            // A plain field write with no notification. The Summary, playlist, media, voice memo,
            // app and photo branches of OnLeftMenuDetailPropertyChanged reset it to Routine, and
            // SwitchoverList stores Routine or Filter.
            set { currViewlayout = value; }
        }

        /// <summary>
        /// 判断常规视图是否可用
        /// </summary>
        private bool _routineEnabled = true;

        /// <summary>
        /// 获取常规视图
        /// </summary>
        public bool RoutineEnabled
        {
            get { return _routineEnabled; }
            set
            {
                // Cleared by the iBooks, voice memo, app and photo branches of
                // OnLeftMenuDetailPropertyChanged. Its music-style media branch sets it again, and
                // the playlist branch leaves it as it was.
                _routineEnabled = value;
                OnPropertyChanged("RoutineEnabled");
            }
        }

        /// <summary>
        /// 判断筛选视图是否可用
        /// </summary>
        private bool _filterEnabled = true;

        /// <summary>
        /// 获取筛选视图是否可用
        /// </summary>
        public bool FilterEnabled
        {
            get { return _filterEnabled; }
            set
            {
                // Set and cleared by the same branches as RoutinelyEnabled's counterpart
                // RoutineEnabled. The filter layout it guards is shown through
                // MediaFilterListCommand and SwitchoverList.
                _filterEnabled = value;
                OnPropertyChanged("FilterEnabled");
            }
        }

        /// <summary>
        /// 判断艺术家视图是否可用
        /// </summary>
        private bool _artistEnabled;

        /// <summary>
        /// 获取判断艺术家视图是否可用
        /// </summary>
        public bool ArtistEnabled
        {
            get { return _artistEnabled; }
            set
            {
                _artistEnabled = value;
                OnPropertyChanged("ArtistEnabled");
            }
        }

        /// <summary>
        /// 判断详细信息视图是否可用
        /// </summary>
        private bool _detailEnabled;

        /// <summary>
        /// 获取判断详细信息视图是否可用
        /// </summary>
        public bool DetailEnabled
        {
            get { return _detailEnabled; }
            set
            {
                _detailEnabled = value;
                OnPropertyChanged("DetailEnabled");
            }
        }

        /// <summary>
        /// Total 视图总文件的个数，时间，大小
        /// </summary>
        private String _totalTextInfo = "";

        /// <summary>
        /// 获取Total 视图总文件的个数，时间，大小
        /// </summary>
        public String TotalTextInfo
        {
            get { return _totalTextInfo; }
            set
            {
                // Filled by ShowTotalMedia. The Summary page, the placeholder tab,
                // StructureNoConnectView and LogoutValues set it to an empty string, which blanks
                // the totals text.
                _totalTextInfo = value;
                OnPropertyChanged("TotalTextInfo");
            }
        }

        /// <summary>
        /// Total 视图总文件的个数，时间，大小可视性
        /// </summary>
        private Visibility _totalVisibility = Visibility.Hidden;

        /// <summary>
        /// 获取Total 视图总文件的个数，时间，大小可视性
        /// </summary>
        public Visibility TotalVisibility
        {
            get { return _totalVisibility; }
            set
            {
                // Starts Hidden. The playlist, media and voice memo branches set it Visible, and
                // nothing in this class sets it back, so once shown the totals area stays shown.
                _totalVisibility = value;
                OnPropertyChanged("TotalVisibility");
            }
        }

        /// <summary>
        /// iTunesLib 显示面板
        /// </summary>
        private Visibility _iTunesLibPanel = Visibility.Hidden;

        /// <summary>
        /// 获取iTunesLib 显示面板
        /// </summary>
        public Visibility iTunesLibPanel
        {
            get { return _iTunesLibPanel; }
            set
            {
                // Shown when the library tab is selected. It is hidden when a device tab or the
                // placeholder is selected.
                _iTunesLibPanel = value;
                OnPropertyChanged("iTunesLibPanel");
            }
        }

        /// <summary>
        /// 没有连接选项卡Control
        /// </summary>
        private NoConnectView _noConnectViewControl;

        /// <summary>
        /// 获取没有连接的View
        /// </summary>
        public NoConnectView NoConnectViewControl
        {
            get { return _noConnectViewControl; }
            // The constructor sets it. SetNoConnectMessage, StructureDeviceTabView,
            // SetNoConnectPage and CheckRemoveTabIndexOf reach the connection prompt through its
            // DataContext, cast to a NoConnectViewModel.
            set { _noConnectViewControl = value; }
        }

        /// <summary>
        /// iTunesLib选项卡Control
        /// </summary>
        private iTunesLibView _iTuneslibViewControl;

        /// <summary>
        /// 获取iTunesLib选项卡Control
        /// </summary>
        public iTunesLibView iTuneslibViewControl
        {
            get { return _iTuneslibViewControl; }
            set
            {
                // Assigned on the UI thread once the library view model, built on a background
                // thread by InitiTunesLibTab, exists. Until then it is null, and
                // OnTabHeaderViewModelPropertyChanged skips its library branch.
                _iTuneslibViewControl = value;
                OnPropertyChanged("iTuneslibViewControl");
            }
        }

        /// <summary>
        /// “关于”菜单标题
        /// </summary>
        private String _menuAboutTitle;

        /// <summary>
        /// 获取“关于”菜单标题
        /// </summary>
        public String MenuAboutTitle
        {
            get { return _menuAboutTitle; }
            set
            {
                // Holds the About text that the constructor formats with the product name.
                _menuAboutTitle = value;
                OnPropertyChanged("MenuAboutTitle");
            }
        }

        /// <summary>
        /// “主页”菜单标题
        /// </summary>
        private String _menuHomeTitle;

        /// <summary>
        /// 获取“主页”菜单标题
        /// </summary>
        public String MenuHomeTitle
        {
            get { return _menuHomeTitle; }
            set
            {
                _menuHomeTitle = value;
                OnPropertyChanged("MenuHomeTitle");
            }
        }

        /// <summary>
        /// 软件“注册”菜单是否可用
        /// </summary>
        private Visibility _registerVisibility = Visibility.Collapsed;

        /// <summary>
        /// 获取软件“注册”菜单是否可用
        /// </summary>
        public Visibility RegisterVisibility
        {
            get { return _registerVisibility; }
            set
            {
                // CheckRegister and CheckIsUpgrade decide this in the constructor. It starts
                // Collapsed, so it stays hidden when the software needs no registration.
                _registerVisibility = value;
                OnPropertyChanged("RegisterVisibility");
            }
        }

        /// <summary>
        /// 软件“升级”菜单是否可用
        /// </summary>
        private Visibility _upgradeVisibility = Visibility.Collapsed;

        /// <summary>
        /// 获取软件“升级”菜单是否可用
        /// </summary>
        public Visibility UpgradeVisibility
        {
            get { return _upgradeVisibility; }
            set
            {
                // Visible only for the XMAS application type. CheckIsUpgrade runs after
                // CheckRegister, so it has the last word on both menus.
                _upgradeVisibility = value;
                OnPropertyChanged("UpgradeVisibility");
            }
        }

        /// <summary>
        /// 布局视图集合
        /// </summary>
        private ObservableCollection<LeftMenuDetailViewModel> _leftMenuDetailViewList = new ObservableCollection<LeftMenuDetailViewModel>();

        /// <summary>
        /// 获取布局视图集合
        /// </summary>
        public ObservableCollection<LeftMenuDetailViewModel> LeftMenuDetailViewList
        {
            get { return _leftMenuDetailViewList; }
            set
            {
                // ChangeLeftMenu puts a device's stored collection here as the same instance, so
                // the menu's selection state is shared with DictionaryLeftMenu. SetNoConnectPage
                // clears whichever collection is bound at that moment.
                _leftMenuDetailViewList = value;
                OnPropertyChanged("LeftMenuDetailViewList");
            }
        }

        /// <summary>
        /// 选项卡集合
        /// </summary>
        private ObservableCollection<TabHeaderViewModel> _tabButtonControlList = new ObservableCollection<TabHeaderViewModel>();
   
        /// <summary>
        /// 获取选项卡的集合
        /// </summary>
        public ObservableCollection<TabHeaderViewModel> TabButtonControlList
        {
            // The bound tab strip. CreateiTunesLibTabInfo inserts the library tab at index 0 and
            // CreateDeviceTabInfo appends. The index arithmetic in the arrow, layout and removal
            // code counts on that order.
            get { return _tabButtonControlList; }
        }

        /// <summary>
        /// 命令菜单方法集合
        /// </summary>
        private ObservableCollection<CommandViewModel> _commands;

        /// <summary>
        /// 获取左侧子菜单布局命令集合
        /// </summary>
        public ObservableCollection<CommandViewModel> Commands
        {
            get
            {
                return _commands;
            }
            set
            {
                // The menu and tab handlers replace it with the selected menu item's command list.
                // CheckRemoveTabIndexOf sets it to null while switching away from a closed tab.
                _commands = value;
                OnPropertyChanged("Commands");
            }
        }

        /// <summary>
        /// 媒体列表视图布局,自定义Click事件以Command形式来表现
        /// </summary>
        private ICommand _mediaViewListCommand;

        /// <summary>
        /// 获取媒体列表视图布局
        /// </summary>
        public ICommand MediaViewListCommand
        {
            get
            {
                // Each read builds a fresh RelayCommand that calls SwitchoverList with the routine
                // layout.
                return new RelayCommand((param) => SwitchoverList(ViewLayout.Routine));
            }
            set
            {
                _mediaViewListCommand = value;
            }
        }

        /// <summary>
        /// 媒体筛选列表视图布局
        /// </summary>
        private ICommand _mediaFilterListCommand;

        /// <summary>
        /// 获取媒体筛选列表视图布局
        /// </summary>
        public ICommand MediaFilterListCommand
        {
            get
            {
                // Follows the same pattern for the filter layout: each read builds a new command
                // that calls SwitchoverList with ViewLayout.Filter.
                return new RelayCommand((param) => SwitchoverList(ViewLayout.Filter));
            }
            set
            {
                _mediaFilterListCommand = value;
            }
        }

        /// <summary>
        /// 拖拉事件
        /// </summary>
        private ICommand _dropCommand;

        /// <summary>
        /// 获取拖拉事件
        /// </summary>
        public ICommand DropCommand
        {
            get { return _dropCommand; }
            set
            {
                // Copied from the selected menu item on each switch. The photo branch sets it to
                // null, so the photo page has no drop command.
                _dropCommand = value;
                OnPropertyChanged("DropCommand");
            }
        }

        /// <summary>
        /// 主窗口视图布局菜单检测更新服务
        /// </summary>
        private ICommand _checkUpdateCommand;

        /// <summary>
        /// 获取检测更新服务
        /// </summary>
        public ICommand CheckUpdateCommand
        {
            get
            {
                // Each read builds a command that runs a manual update check through a new
                // UpdateViewModel, separate from the automatic checker kept in updateVm.
                return new RelayCommand((param) => CheckUpdateInfo());
            }
            set
            {
                _checkUpdateCommand = value;
            }
        }

        /// <summary>
        /// “注册”服务
        /// </summary>
        private ICommand _registerCommand;

        /// <summary>
        /// 获取“注册”服务
        /// </summary>
        public ICommand RegisterCommand
        {
            get
            {
                // Opens the modal registration window, owned by the main window.
                return new RelayCommand((param) => this.RegisterSoftware());
            }
            set
            {
                _registerCommand = value;
            }
        }

        /// <summary>
        /// “升级”软件服务
        /// </summary>
        private ICommand _upgradeCommand;

        /// <summary>
        /// 获取“升级”服务
        /// </summary>
        public ICommand UpgradeCommand
        {
            get
            {
                // Opens the information window in upgrade mode.
                return new RelayCommand((param) => this.UpgradeSoftwareCommand());
            }
            set
            {
                _upgradeCommand = value;
            }
        }

        /// <summary>
        /// 视图布局菜单左方向改变7个显示
        /// </summary>
        private ICommand _leftTabSwitchCommand;

        /// <summary>
        /// 获取或设置左方向改变7个显示
        /// </summary>
        public ICommand LeftTabSwitchCommand
        {
            get
            {
                // Moves the visible tab window and the selection one step to the left;
                // SwitchLeftCommand holds the rules.
                return new RelayCommand((param) => this.SwitchLeftCommand());
            }
            set
            {
                _leftTabSwitchCommand = value;
                OnPropertyChanged("LeftTabSwitchCommand");
            }
        }

        /// <summary>
        /// 视图布局菜单右方向改变7个显示
        /// </summary>
        private ICommand _rightTabSwitchCommand;

        /// <summary>
        /// 获取或设置右方向改变7个显示
        /// </summary>
        public ICommand RightTabSwitchCommand
        {
            get
            {
                // Moves the visible tab window and the selection one step to the right;
                // SwitchRightCommand holds the rules.
                return new RelayCommand((param) => this.SwitchRightCommand());
            }
            set
            {
                _rightTabSwitchCommand = value;
                OnPropertyChanged("RightTabSwitchCommand");
            }
        }

        /// <summary>
        /// 连接新开始的第一个设备的key
        /// </summary>
        private string firstIdentify = "";

        /// <summary>
        /// 软件开启执行的Tips控制
        /// </summary>
        private bool isTips = false;

        /// <summary>
        /// 某某正在改变界面控制
        /// </summary>
        private bool isChangePage = false;

        /// <summary>
        /// 判断是否做了iTunes操作
        /// </summary>
        public bool IsToiTunesData = false;

        /// <summary>
        /// 判断结束初始化
        /// </summary>
        public bool IsInited = false;

        /// <summary>
        /// 显示的Tab个数
        /// </summary>
        private int showtabcount;

        /// <summary>
        /// 主窗口状态
        /// </summary>
        private WindowState windowstate;

        /// <summary>
        /// 正在切换连接方式的选项卡
        /// </summary>
        private TabHeaderViewModel validatetabheadvm;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="downiTunes"></param>
        public MainWindowViewModel(DowniTunesType downiTunes,MainWindow mainwindow)
        {
            LogMessager.WriteInfo("MainWindowViewModel start");
            this._downiTunes = downiTunes;
            // Both resources are format strings whose {0} is filled with the product name below.
            String stringAbout = LanguageResManager.GetResourceValue("MainWindow_Menu_About");
            String stringHome = LanguageResManager.GetResourceValue("MainWindow_Menu_Home");
            SoftwareInfo softInfo = SoftwareInfo.getInstence();
            this.MenuAboutTitle = string.Format(stringAbout, softInfo.ProductName);
            this.MenuHomeTitle = string.Format(stringHome, softInfo.ProductName);
            // The icon, registration and upgrade checks share one try block. If one throws, the
            // error is logged, the later checks in the block are skipped and construction carries
            // on. CheckIsUpgrade runs after CheckRegister, so for the XMAS type it hides the
            // Register menu even when CheckRegister has just shown it.
            try
            {
                this.WindowIcon = CommonTool.LoadWindowIcon();
                this.CheckRegister();
                this.CheckIsUpgrade();
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }

            // Set outside the try block, so an exception from SetWindowTitle leaves the
            // constructor.
            this.WindowTitle =CommonTool.SetWindowTitle();

            
            // 加载NoConnectView，并将NoConnectViewControl赋值和背景颜色阴影
            NoConnectViewModel noConnectViewModel = new NoConnectViewModel();         
            // The placeholder view and its model are created here so they exist before
            // StructureNoConnectView builds the placeholder tab, and before later device calls
            // read NoConnectViewControl.DataContext as a NoConnectViewModel.
            NoConnectView noConnectView = new NoConnectView();
            noConnectView.DataContext = noConnectViewModel;
            this.NoConnectViewControl = noConnectView;

             //构建没有节点菜单
            this.StructureNoConnectView();
            LogMessager.WriteInfo("MainWindowViewModel end");
        }

        /// <summary>
        /// 加载iTunesLib
        /// </summary>
        /// <param name="mainwindow"></param>
        public void LoadiTunesLib(MainWindow mainwindow)
        {
            //加载iTunes数据库提醒Window.
            SoftwareInfo softInfo = SoftwareInfo.getInstence();
            // The XMAS application type never loads the iTunes library: it gets neither the
            // download prompt nor the library tab.
            if (softInfo.ProgramBaseInfo.AppType != (ProgramType)((int)ApplyArea.XMAS))
            {
                try
                {
                    LogMessager.WriteInfo("Begin to loading iTunesLib.");
                    // Phishing and NoInstall show the download dialog instead of building the
                    // library tab. None goes straight to InitiTunesLibTab.
                    if (_downiTunes == DowniTunesType.Phishing || _downiTunes == DowniTunesType.NoInstall)
                    {
                        #region 启动时发生钓鱼程序或者为安装iTunes程序
                        // Dispatcher.Invoke blocks the calling thread until the modal dialog has
                        // closed. The dialog is kept topmost and is owned by the main window when
                        // one is passed in.
                        Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
                        dispatcher.Invoke(new Action(() =>
                        {
                            DownloadiTunesView downView = new DownloadiTunesView(_downiTunes);
                            downView.Topmost = true;
                            if (mainwindow != null)
                            {
                                downView.Owner = mainwindow;
                            }
                            downView.ShowDialog();                          
                        }));
                        #endregion
                    }
                    else
                    {
                        // Creates the library tab header at once and builds its view model on a
                        // separate thread.
                        this.InitiTunesLibTab(mainwindow);
                    }
                    // Also reached after the download dialog closes, so this log line does not
                    // mean that a library tab was built.
                    LogMessager.WriteInfo("Loading iTunesLib successfully.");
                }
                catch (Exception ex)
                {
                    // An exception from the dialog or from the tab set-up is logged and swallowed,
                    // and the window runs without a library tab.
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }
        }

        /// <summary>
        /// 安装成功，延迟加载
        /// </summary>
        public void LoadCheckUpdateSoftware(MainWindow mainwindow)
        {
            try
            {
                //设备ViewModel类
                DevicesViewModel = DeviceViewModel.getInstence();
                // Replaces the singleton's model cache with a new empty dictionary, dropping any
                // cached page models. The device methods index this dictionary without creating
                // it, so this call has to come before device tabs load.
                DevicesViewModel.DictionaryDeviceControl = new Dictionary<String, Dictionary<String, ViewModelBase>>();
                // A back-reference, so the shared DeviceViewModel can reach this window model.
                DevicesViewModel.MainWindowViewModel = this;
                // The update view model is created once and reused on later calls. The automatic
                // check runs only while that model has no update form.
                if (updateVm == null)
                {
                    updateVm = new UpdateViewModel();
                }
                if (updateVm.updateFrm == null)
                {
                    updateVm.AutoGetSoftwareUpdateInfo();
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 检查是否注册
        /// </summary>
        private void CheckRegister()
        {
            SoftwareInfo info = SoftwareInfo.getInstence();
            // When registration is not needed nothing changes, and both menus keep their Collapsed
            // defaults. An unregistered copy shows Register and hides Upgrade. A registered copy
            // hides Register and leaves Upgrade as it was.
            if (info.IsNeedRegister)
            {
                if (!info.IsRegister)
                {
                    this.RegisterVisibility = Visibility.Visible;
                    this.UpgradeVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.RegisterVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 注册软件
        /// </summary>
        private void RegisterSoftware()
        {
            // The window is modal and owned by the main window, so the command returns only after
            // the registration window closes.
            RegisterWindow registerWindow = new RegisterWindow();
            ShareViewModel.RegisterViewModel registerViewModel = new ShareViewModel.RegisterViewModel(registerWindow);
            registerWindow.Owner = MainViewManager.getInstence().MainWindowObject;
            registerWindow.DataContext = registerViewModel;
            registerWindow.ShowDialog();
        }

        /// <summary>
        /// 升级检查
        /// </summary>
        private void CheckIsUpgrade()
        {
            SoftwareInfo info = SoftwareInfo.getInstence();
            // The XMAS application type shows Upgrade and hides Register. Any other type hides
            // Upgrade and leaves Register as CheckRegister set it.
            if (info.ProgramBaseInfo.AppType == (ProgramType)((int)ApplyArea.XMAS))
            {
                this.UpgradeVisibility = Visibility.Visible;
                this.RegisterVisibility = Visibility.Collapsed;
            }
            else
            {
                this.UpgradeVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 升级软件
        /// </summary>
        private void UpgradeSoftwareCommand()
        {
            // Opens the information window in upgrade mode. It is modal and owned by the main
            // window.
            InformationWindow informationWindow = new InformationWindow();
            InformationViewModel informationViewModel = new InformationViewModel(informationWindow, InformationType.upgrade);
            informationWindow.DataContext = informationViewModel;
            informationWindow.Owner = MainViewManager.getInstence().MainWindowObject;
            informationWindow.ShowDialog();
        }

        /// <summary>
        /// 加载iTunesLib选项卡
        /// </summary>
        private void InitiTunesLibTab(MainWindow mainwindow)
        {
            SoftwareInfo info = SoftwareInfo.getInstence();
            // Does nothing when the software has no iTunes library support.
            if (info.IsSupportiTunesLib)
            {
                // The header is created and inserted at index 0 on the calling thread, so the tab
                // shows its disabled loading state while the model is built.
                TabHeaderViewModel iTunesLibTabVM = this.CreateiTunesLibTabInfo(); 
                // The library view model is built off the UI thread; only the view, a UI control,
                // is created through Dispatcher.Invoke. A new Thread is a foreground thread by
                // default, so a library load still running keeps the process alive.
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    iTunesLibViewModel iTunesLibVm = new iTunesLibViewModel(iTunesLibTabVM, mainwindow);

                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        iTunesLibView ituneView = new iTunesLibView();
                        ituneView.DataContext = iTunesLibVm;
                        this.iTuneslibViewControl = ituneView;
                    }));
                }));
                thread.Start();
            }
        }

        /// <summary>
        /// 构建没有连接菜单节点
        /// </summary>
        public void StructureNoConnectView()
        {
            // Keeps at most one placeholder. When a tab is already marked IsNoConnect, no tab is
            // created and only the totals text is cleared.
            Boolean needsNoConnectTab = true;
            if (this.TabButtonControlList != null)
            {
                IEnumerable<TabHeaderViewModel> HeadVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsNoConnect == true);
                if (HeadVmEnumerable != null && HeadVmEnumerable.Count() > 0)
                {
                    needsNoConnectTab = false;
                }
            }
            if (needsNoConnectTab)
            {
                #region 没有连接节点加载
                // The placeholder carries the localized "no connection" title, an empty serial and
                // USB/iPhone settings. With IsNoConnect and PodloadFinish both true,
                // CreateDeviceTabInfo gives it the USB icon, an enabled tab, the selected
                // background and hidden close and charging icons, and it makes the no-connect
                // panel visible.
                DeviceBaseInfo DeviceBase = new DeviceBaseInfo();
                DeviceBase.Devicename = LanguageResManager.GetResourceValue("NoConnect_ConnTips_tabTitle");
                DeviceBase.Serialnumber = "";
                DeviceBase.Connecttype = ConnectType.Usb;
                DeviceBase.Devicetype = DeviceTypeEnum.iPhone;
                CreateDeviceTabInfo(DeviceBase, true, true);
                this.NoConnectPanelVisibility = Visibility.Visible;

                // Selecting the new placeholder goes to OnTabHeaderViewModelPropertyChanged when
                // the header reports the IsSelectTab change. That handler's placeholder branch
                // shows the no-connect panel and makes the overlay opaque.
                IEnumerable<TabHeaderViewModel> headerVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsNoConnect == true);
                if (headerVmEnumerable != null && headerVmEnumerable.Count() > 0)
                {
                    headerVmEnumerable.First().IsSelectTab = true;
                }
                #endregion
            }
            this.TotalTextInfo = "";
        }

        /// <summary>
        /// 没有连接显示动画
        /// </summary>
        /// <param name="IsThinShow">是否透明显示</param>
        private void NoConnectOpacityAnimation(Boolean IsThinShow)
        {
            // Runs on the UI thread through Invoke, so loader threads can call it and wait until
            // the storyboard has started. Without an overlay border it does nothing, and no
            // completion handler runs.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {                
                if (this.OpacityNoConnectBorder != null)
                {
                    OpacityNoConnectBorder.Visibility = Visibility.Visible;                       
                    // The storyboard finds its target by name, so the border is registered as
                    // "opacitynoconnect" in its own name scope before Begin looks that name up.
                    OpacityNoConnectBorder.RegisterName("opacitynoconnect",OpacityNoConnectBorder);
                    DoubleAnimation opacityAnimatin = null;
                    // Fade-in collapses the navigation row and animates opacity from 0 to 1 over
                    // 1.2 s. Fade-out animates from 1 to 0 and leaves the row alone.
                    if (IsThinShow)
                    {
                        NavRowPanel.Height = new GridLength(0);
                        opacityAnimatin= new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1.2)));
                    }
                    else
                    {
                        opacityAnimatin = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(1.2)));
                    }
                    // A running fade from SpecialSwicthTab, named "special", is stopped and its
                    // name unregistered first, so two storyboards do not drive the border at once.
                    // A previous "opacity" storyboard is not stopped; the new one begins on the
                    // same property and takes over from it.
                    if (storyboard != null&&storyboard.Name=="special")
                    {
                        storyboard.Stop(OpacityNoConnectBorder);
                        OpacityNoConnectBorder.UnregisterName("Specialopacity");
                    }
                    Storyboard.SetTargetName(opacityAnimatin, "opacitynoconnect");
                    Storyboard.SetTargetProperty(opacityAnimatin, new PropertyPath(Border.OpacityProperty));

                    // The name "opacity" is what SpecialSwicthTab checks for when it stops this
                    // storyboard.
                    this.storyboard = new Storyboard();
                    storyboard.Name = "opacity";
                    this.storyboard.Children.Add(opacityAnimatin);
                    // Each call builds a fresh storyboard, so each one carries a single completion
                    // handler: after fade-in the border stays visible, and after fade-out it is
                    // hidden.
                    if (IsThinShow)
                    {
                        storyboard.Completed +=new EventHandler(storyboardShow_Completed);
                    }
                    else
                    {
                        storyboard.Completed += new EventHandler(storyboard_Completed);
                    }
                    // Begun as controllable, which Storyboard.Stop needs when a later call stops
                    // it.
                    this.storyboard.Begin(OpacityNoConnectBorder,true);
                }
            }));
        }


        /// <summary>
        /// 动画启动时显示背景颜色         
        /// </summary>        
        void storyboardShow_Completed(object sender, EventArgs e)
        {
            // Keeps the overlay visible once it has faded in.
            OpacityNoConnectBorder.Visibility = Visibility.Visible; 
        }
        /// <summary>
        /// 动画结束时显示隐藏透明颜色         
        /// </summary>
        void storyboard_Completed(object sender, EventArgs e)
        {
            // Hides the overlay once it has faded out. Hidden keeps the element's layout slot,
            // unlike Collapsed.
            OpacityNoConnectBorder.Visibility = Visibility.Hidden;            
        }

        /// <summary>
        /// 检查当前设备是否移动到另一个连接方式
        /// </summary>
        /// <param name="deviceInfo">设备基本信息</param>
        /// <returns></returns>
        private bool ValidateDevicesConn(DeviceBaseInfo deviceInfo)
        {
            // Returns true when StructureDeviceTabView must not give this device a tab of its own.
            // A Wi-Fi connection always returns true, because Wi-Fi tabs come from IPodLoadFinish.
            // A USB connection returns true only when its Wi-Fi twin is registered, allows
            // switching to USB and already has a tab; that tab is then converted in place. A null
            // input returns false.
            Boolean IsOk = false; 
            //判断是否是USB连接模式
            if (deviceInfo != null)
            {
                if (deviceInfo.Connecttype == ConnectType.Usb)
                {
                    // The Wi-Fi twin's key is this serial followed by DeviceBaseInfo.WIFI.
                    // ConnDevicesManager tells whether that twin is currently registered as
                    // connected.
                    String wirelessSerialnum = deviceInfo.Serialnumber + DeviceBaseInfo.WIFI;
                    IsOk = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(wirelessSerialnum);
                    //查找该设备是否已经存在
                    if (IsOk)
                    {
                        //判断判断WIFI是否开启，
                        IPod ipod = CIPodManager.getInstence().GetCIPodByKey(wirelessSerialnum);
                        // The twin's tab is reused only when the twin device's Wi-Fi settings
                        // allow switching to USB. Otherwise IsOk falls back to false, and
                        // StructureDeviceTabView creates a new USB tab.
                        WifiConfigPlist WifiConfiger = new WifiConfigPlist(ipod);
                        //当为同一个设备
                        if (WifiConfiger.EnableSwitchWifiToUSB)
                        {
                            IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == wirelessSerialnum);
                            if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0)
                            {
                                #region 从WIFI连接改变USB连接的过渡状态 
                                // The twin's tab takes the USB serial as its identity, swaps the
                                // Wi-Fi icon for the charging icon, shows the "switching" name,
                                // hides its close button and is disabled. UpdateTabInfoLoadData
                                // finishes the switch later through the IsSwitch flag.
                                TabHeaderViewModel headViewModel = HeaderVmEnumerable.First();
                                headViewModel.DeviceIdentity = deviceInfo.Serialnumber;
                                headViewModel.VisibilityWifi = Visibility.Hidden;
                                headViewModel.DeviceName = string.Format(LanguageResManager.GetResourceValue("Switching_Tips"), headViewModel.DeviceName);
                                headViewModel.VisibilityCharging = Visibility.Visible;
                                headViewModel.VisibilityClose = Visibility.Hidden;
                                headViewModel.IsSwitch = true;
                                headViewModel.IsTabEnabled = false;
                                this.SetNoConnectMessage(DeviceConnectType.wifiSwitchUsb);
                                // The overlay fades in only when the switching tab is the one on
                                // screen.
                                if (headViewModel.IsSelectTab)
                                {
                                    NoConnectOpacityAnimation(true);
                                }

                                #endregion
                            }
                            else
                            {
                                // The twin is registered but has no tab, so the USB device is
                                // treated as a new connection.
                                IsOk = false;
                            }
                        }
                        else
                        {
                            IsOk = false;
                        }
                    }
                }
                else if (deviceInfo.Connecttype == ConnectType.Wifi)
                {
                    String UsbSerialnum = deviceInfo.Serialnumber.Replace(DeviceBaseInfo.WIFI, "");
                    // Wi-Fi connections never get a tab from this path.
                    IsOk = true;
                }
            }
            return IsOk;
        }

        /// <summary>
        /// 构建设备选项卡,增加线程控制，防止同一个设备多连出现的状态。
        /// </summary>
        /// <param name="deviceInfo">设备基本信息</param>
        public void StructureDeviceTabView(DeviceBaseInfo deviceInfo)
        {
            //保证连接中的设备只能连接进一次，不能重连
            ConnDevicesManager.getInstence().AddConnDevicesSerialnumber(deviceInfo.Serialnumber);    
            // The serial is registered before validation, so a Wi-Fi load finishing in
            // IPodLoadFinish at the same moment already sees this USB twin as connected.
            if (!ValidateDevicesConn(deviceInfo))
            {
                // TabLocker serializes tab creation with IPodLoadFinish, which runs on other
                // loader threads.
                lock (TabLocker)
                {
                    IEnumerable<TabHeaderViewModel> headerVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsNoConnect == true);

                    if (headerVmEnumerable == null)
                    {
                        Thread.Sleep(1500);
                    }
                        
                    NoConnectViewModel noConnectViewModel = NoConnectViewControl.DataContext as NoConnectViewModel;
                    if ( noConnectViewModel != null)
                    {
                        // Shows the "connecting" prompt on the placeholder page while the tab is
                        // built.
                        noConnectViewModel.updateConnectPrompt(DeviceConnectType.connecting);
                    }
                   
                    SoftwareInfo softwareInfo = SoftwareInfo.getInstence();
                    // Every application type except XMAS gets one tab per device. XMAS gets a tab
                    // only while no device or library tab exists, so it handles a single device at
                    // a time.
                    if (softwareInfo.ProgramBaseInfo.AppType != (ProgramType)((int)ApplyArea.XMAS))
                    {
                        this.CreateConnTabInfo(deviceInfo);
                    }
                    else if(!IsCheckExistTabs())
                    {
                        this.CreateConnTabInfo(deviceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 检查是否存在其他的Tab页
        /// </summary>
        /// <returns></returns>
        private bool IsCheckExistTabs()
        {
            Boolean IsOk = false;
            // Counts every tab that is not a placeholder, the iTunes library tab included. Returns
            // true when at least one exists.
            IEnumerable<TabHeaderViewModel> headerVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsNoConnect == false);
            if (headerVmEnumerable != null && headerVmEnumerable.Count() > 0)
            {
                IsOk = true;
            }
            return IsOk;
        }


        /// <summary>
        /// 创建未连接连接新的Tab，或替换无连接Tab
        /// </summary>
        /// <param name="deviceInfo">设备基本信息</param>
        private void CreateConnTabInfo(DeviceBaseInfo deviceInfo)
        {           
            // An empty list means the placeholder is gone too. StructureNoConnectView rebuilds it,
            // and this device gets no tab in this call.
            if (this.TabButtonControlList.Count != 0)
            {
                // A trailing placeholder is reused for the device instead of adding a tab. For
                // example, [library, placeholder] with device X arriving becomes [library, X]; a
                // later device Y finds X last and is appended, giving [library, X, Y]. After reuse
                // the list has no placeholder until StructureNoConnectView or SetNoConnectPage
                // makes one.
                if (this.TabButtonControlList[this.TabButtonControlList.Count - 1].IsNoConnect)
                {
                    TabHeaderViewModel TabheadViewModel = this.TabButtonControlList[this.TabButtonControlList.Count - 1];
                    // The reused tab becomes a disabled "loading" device tab with its close button
                    // hidden, so it cannot be closed while the device loads.
                    TabheadViewModel.IsNoConnect = false;
                    TabheadViewModel.VisibilityClose = Visibility.Hidden;
                    TabheadViewModel.IsTabEnabled = false;
                    TabheadViewModel.DeviceName = LanguageResManager.GetResourceValue("DeviceInfo_Text_loading");
                    TabheadViewModel.DeviceIdentity = deviceInfo.Serialnumber;
                    if (deviceInfo.Connecttype == ConnectType.Usb)
                    {
                        TabheadViewModel.VisibilityCharging = Visibility.Visible;
                        TabheadViewModel.VisibilityWifi = Visibility.Hidden;
                    }
                    else
                    {
                        TabheadViewModel.VisibilityCharging = Visibility.Hidden;
                        TabheadViewModel.VisibilityWifi = Visibility.Visible;
                    }
                    // When the device object already exists and the selected tab is not the
                    // library, the device icon is set and the left menu is built straight away.
                    // Otherwise the tab keeps its loading state, and UpdateTabInfoLoadData fills
                    // it in once IPodLoadFinish runs.
                    IPod ipod = CIPodManager.getInstence().GetCIPodByKey(deviceInfo.Serialnumber);
                    if (ipod != null)
                    {
                        IEnumerable<TabHeaderViewModel> headerEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsSelectTab == true);
                        if (headerEnumerable != null && headerEnumerable.Count() > 0)
                        {
                            if (!headerEnumerable.First().IsiTunesLib)
                            {
                                // iPhone and iPod touch share the phone icon, iPad has its own
                                // icon, and every other type gets the iPod icon.
                                if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPhone || ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iTouch)
                                {
                                    TabheadViewModel.DeviceImagePath = "/Resources/Image/Common/iphone-icon.png";
                                }
                                else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPad)
                                {
                                    TabheadViewModel.DeviceImagePath = "/Resources/Image/Common/ipad-icon.png";
                                }
                                else
                                {
                                    TabheadViewModel.DeviceImagePath = "/Resources/Image/Common/ipod-icon.png";
                                }
                                this.CreateSoftWareMainMenu(deviceInfo.Serialnumber, true);                         
                                return;
                            }
                        }
                       
                    }                    
                }
                else
                {
                    // The last tab is a device, so CreateNewTabInfo appends a new loading tab and
                    // builds its menu if the device object exists.
                    this.CreateNewTabInfo(deviceInfo,false);
                }
            }
            else
            {
                this.StructureNoConnectView();
            }
        }

        /// <summary>
        /// 设备加载完成，更改设备选项卡的加载状态
        /// </summary>
        /// <param name="identify"></param>
        public void IPodLoadFinish(String identify)
        {         
            // Called once a connection has loaded. It registers the identity again, then handles
            // Wi-Fi and USB identities differently.
            ConnDevicesManager.getInstence().AddConnDevicesSerialnumber(identify);
            SoftwareInfo softwareInfo = SoftwareInfo.getInstence();
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identify);
                // A Wi-Fi identity contains DeviceBaseInfo.WIFI. Removing that suffix gives the
                // USB serial, which is used to find the twin connection.
                if (identify.Contains(DeviceBaseInfo.WIFI))
                {
                    #region WIFI连接,只支持连接,显示没有加载USB的tab
                    String usbSerialnum = identify.Replace(DeviceBaseInfo.WIFI, "");
                    // If the USB twin is connected, the device is shown under a USB tab and the
                    // Wi-Fi identity only supplies the data. Otherwise the device may get a Wi-Fi
                    // tab of its own.
                    Boolean isusb = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(usbSerialnum);
                    if (isusb)
                    {
                        lock (TabLocker)
                        {
                            // Under TabLocker, a USB tab is created only when no tab carries the
                            // USB serial yet, so a StructureDeviceTabView running at the same time
                            // for the same device does not add a second one.
                            IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == usbSerialnum);
                            if (HeaderVmEnumerable == null || HeaderVmEnumerable.Count() == 0)
                            {                                
                                #region USB还未加载，创建USB的Tab
                                // Builds USB connection info from the Wi-Fi device object: its
                                // name, its type folded to iPhone, iPod touch, iPad or iPod, and
                                // the serial from its device info.
                                DeviceBaseInfo DeviceBase = new DeviceBaseInfo();
                                DeviceBase.Devicename = ipod.DeviceInfo.DeviceName;
                                if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPhone)
                                {
                                    DeviceBase.Devicetype = DeviceTypeEnum.iPhone;
                                }
                                else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iTouch)
                                {
                                    DeviceBase.Devicetype = DeviceTypeEnum.iTouch;
                                }
                                else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPad)
                                {
                                    DeviceBase.Devicetype = DeviceTypeEnum.iPad;
                                }
                                else
                                {
                                    DeviceBase.Devicetype = DeviceTypeEnum.iPod;
                                }                                
                                DeviceBase.Serialnumber = ipod.DeviceInfo.SerialNumber;
                                DeviceBase.Connecttype = ConnectType.Usb;
                                // CreateConnTabInfo changes the bound tab list, so it runs on the
                                // UI thread.
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    this.CreateConnTabInfo(DeviceBase);
                                }));
                                #endregion
                            }
                        }
                        try
                        {
                            // A database error from the device library is shown as a localized
                            // message. Its MessageId is the resource key and MsgParas are the
                            // format arguments, and loading continues after the message closes.
                            try
                            {
                                //更改设备选项卡为已连接状态   
                                ipod.WaitForMusicDBReady();
                            }
                            catch (BaseImobieTransLibException ex)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageView messagediag = new MessageView();
                                    String msg = string.Format(LanguageResManager.GetResourceValue(ex.MessageId), ex.MsgParas);
                                    MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                                    messagediag.DataContext = msgVM;
                                    messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                                    messagediag.ShowDialog();
                                }));
                            }
                            // The menu, app model, item counts and backup are keyed by the Wi-Fi
                            // identity here, while the tab on screen carries the USB serial.
                            this.CreateSoftWareMainMenu(identify, true);
                            //加载Notes文件，加载完设备中的Note.db 
                            if (softwareInfo.IsSupportApp)
                            {
                                this.LoadAppInfo(identify);
                            }                       
                            this.LoadMuiscDB(ipod, identify);
                            this.BackupDeviceDB(ipod);
                            // Called after the counting and backup threads have been started, not
                            // after they finish.
                            ipod.EndSync();
                        }
                        catch (OverflowException ex)
                        {
                            // An OverflowException during this load removes the tabs for the Wi-Fi
                            // identity on the UI thread and is logged. Other exceptions propagate
                            // to the caller.
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                this.DeleteTabByKey(identify);
                            }));
                            LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                        }
                    }
                    else if (ipod != null)
                    {
                        #region USB设备已连接过，转换为WIFI连接并显示连接不可用
                        WifiConfigPlist wifiPlist = new WifiConfigPlist(ipod);
                        // Without a USB twin, the Wi-Fi connection gets its own tab only if the
                        // device has Wi-Fi enabled. Otherwise Wi-Fi is turned off on the device
                        // and no tab is made.
                        if (wifiPlist.EnableWifi)
                        {
                            Boolean isTabCreated = false;
                            lock (TabLocker)
                            {
                                // No tab is made when one already carries the USB serial.
                                IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == usbSerialnum);
                                if (HeaderVmEnumerable == null || HeaderVmEnumerable.Count() ==0)
                                {
                                    DeviceBaseInfo DeviceBase = new DeviceBaseInfo();
                                    DeviceBase.Devicename = ipod.DeviceInfo.DeviceName;
                                    if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPhone)
                                    {
                                        DeviceBase.Devicetype = DeviceTypeEnum.iPhone;
                                    }
                                    else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iTouch)
                                    {
                                        DeviceBase.Devicetype = DeviceTypeEnum.iTouch;
                                    }
                                    else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPad)
                                    {
                                        DeviceBase.Devicetype = DeviceTypeEnum.iPad;
                                    }
                                    else
                                    {
                                        DeviceBase.Devicetype = DeviceTypeEnum.iPod;
                                    }                                    
                                    // This tab keeps the Wi-Fi identity and shows the Wi-Fi icon.
                                    DeviceBase.Serialnumber = identify;
                                    DeviceBase.Connecttype = ConnectType.Wifi;
                                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        this.CreateConnTabInfo(DeviceBase);
                                    }));
                                    isTabCreated = true;
                                }
                            }
                            //延迟后更改设备状态
                            if (isTabCreated)
                            {
                                // The lock is released before this one-second pause, so other
                                // devices can build tabs meanwhile. After the pause the tab is
                                // filled in and an open wizard is updated.
                                Thread.Sleep(1000);
                                this.UpdateTabInfoLoadData(identify, softwareInfo, ipod);
                                this.SynchronizingWizardWindow();
                            }                           
                        }
                        else
                        {
                            // The device's Wi-Fi setting is off, so the Wi-Fi connection is
                            // switched off on the device.
                            ipod.EnableWifi(false);
                        }
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // On the USB path the tab is filled in and the data loaded; the open wizard is
                    // updated only afterwards.
                    this.UpdateTabInfoLoadData(identify, softwareInfo, ipod);
                    //加载完成后再加载Wizard窗体，防止因连接的问题。
                    this.SynchronizingWizardWindow();
               }
        }

        /// <summary>
        /// 在Wizard窗体打开之后更新设备选择的实时更新
        /// </summary>
        private void SynchronizingWizardWindow()
        {
            // Does nothing until the main window is known. The work runs on the UI thread, because
            // it walks the owned windows and the wizard's page models.
            if (MainViewManager.getInstence().MainWindowObject != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    WindowCollection windowCollection = MainViewManager.getInstence().MainWindowObject.OwnedWindows;
                    Boolean IsExistWin = false;
                    TransferUI.ViewModel.WizardViewModel.WizardViewModel wizardModel = null;
                    // Only the first WizardWindow owned by the main window is updated.
                    foreach (var win in windowCollection)
                    {
                        if (win is WizardWindow)
                        {
                            WizardWindow wizardwindow = win as WizardWindow;
                            wizardModel = wizardwindow.DataContext as TransferUI.ViewModel.WizardViewModel.WizardViewModel;
                            IsExistWin = true;
                            break;
                        }
                    }
                    if (IsExistWin && wizardModel != null)
                    {
                        IEnumerable<TabHeaderViewModel> HeadVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsSelectTab);
                        if (HeadVmEnumerable != null && HeadVmEnumerable.Count() > 0)
                        {
                            TabHeaderViewModel headViewModel = HeadVmEnumerable.First();
                            // The page order is fixed here: wizard page 0 is the export choice,
                            // page 1 the finish page, and page 4 of the finish page the device
                            // picker. A different order leaves these casts null.
                            TransferUI.ViewModel.WizardViewModel.SelectExportViewModel SelectExportVM = wizardModel.Pages[0] as TransferUI.ViewModel.WizardViewModel.SelectExportViewModel;
                            TransferUI.ViewModel.WizardViewModel.FinishViewModel FinishViewModel = wizardModel.Pages[1] as TransferUI.ViewModel.WizardViewModel.FinishViewModel;
                            TransferUI.ViewModel.WizardViewModel.SelectDeviceViewModel SelectDeviceViewModel = FinishViewModel.Pages[4] as TransferUI.ViewModel.WizardViewModel.SelectDeviceViewModel;
                            // From the library tab, "to device" is enabled whenever any tab other
                            // than the library exists, the placeholder included. In both cases the
                            // button and the device list are refreshed.
                            if (headViewModel.IsiTunesLib)
                            {
                                IEnumerable<TabHeaderViewModel> HeadVmEnumerabl = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsiTunesLib == false);
                                if (HeadVmEnumerabl != null && HeadVmEnumerabl.Count() > 0)
                                {
                                    //如果检查到其他的设备连入 将Wizard设备上的设备界面启用.                                    
                                    SelectExportVM.ToDeviceIsEnabled = true;
                                    SelectExportVM.SetToDevicesButton();
                                    SelectDeviceViewModel.GetDevicesList();                                    
                                }
                                else
                                {
                                    SelectExportVM.ToDeviceIsEnabled = false;
                                    SelectExportVM.SetToDevicesButton();
                                    SelectDeviceViewModel.GetDevicesList();                                    
                                }
                            }
                            else
                            {
                                // From a device tab, the source is the wizard's current device
                                // identity, and "to device" is enabled when another non-library
                                // tab exists. With the placeholder selected, or with no source
                                // identity, the wizard is left as it is.
                                if (!headViewModel.IsNoConnect)
                                {
                                    //根据源设备设置目的设备
                                    //如果检查到其他的设备连入 将Wizard设备上的设备界面启用.
                                    String identify = WinzardStepManager.getInstence().DeviceIdentity;
                                    if (!String.IsNullOrEmpty(identify))
                                    {
                                        // For example, with tabs [library, A, B] and A as the
                                        // source, B matches and the option is enabled. With
                                        // [library, A], nothing matches and the option is
                                        // disabled.
                                        IEnumerable<TabHeaderViewModel> HeadVmEnumerabl = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsiTunesLib == false && t.DeviceIdentity != identify);
                                        if (HeadVmEnumerabl != null && HeadVmEnumerabl.Count() > 0)
                                        {
                                            //如果检查到其他的设备连入 将Wizard设备上的设备界面启用.                                    
                                            SelectExportVM.ToDeviceIsEnabled = true;
                                            SelectExportVM.SetToDevicesButton();
                                            SelectDeviceViewModel.GetDevicesList();
                                        }
                                        else
                                        {
                                            SelectExportVM.ToDeviceIsEnabled = false;
                                            SelectExportVM.SetToDevicesButton();
                                            SelectDeviceViewModel.GetDevicesList();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// 选项卡加载数据，让用户操作
        /// </summary>
        /// <param name="identify"></param>
        /// <param name="softwareInfo"></param>
        /// <param name="ipod"></param>
        private void UpdateTabInfoLoadData(String identify,SoftwareInfo softwareInfo,IPod ipod)
        {         
            //判断当前连接的设备是否是禁用状态的
            IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(p => p.DeviceIdentity == identify);
            // The full path runs only when the device's tab exists and its device object is
            // present. Anything else goes to the fallback branch at the end.
            if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0 && ipod!=null)
            {
                TabHeaderViewModel headerviewModel = HeaderVmEnumerable.First();
                // A USB tab whose battery reports 100 switches to the full-battery image.
                if (headerviewModel.VisibilityCharging == Visibility.Visible && ipod.DeviceInfo.CurrentCapacity == 100)
                {
                   headerviewModel.ChargingImagePath = "/Resources/Image/Common/full.png";
                }

                Boolean isLoadDevices = true;
                // Runs once per session, tracked by isTips and reset by LogoutValues. The first
                // non-library tab's identity becomes firstIdentify, the target ChangeToDevicePage
                // falls back on, and the placeholder prompt says data is being prepared.
                if (!this.isTips)
                {
                    IEnumerable<TabHeaderViewModel> itemheaderEnumerable = TabButtonControlList.Where(t => t.IsiTunesLib == false);
                    if (itemheaderEnumerable != null)
                    {
                        TabHeaderViewModel itemheader = itemheaderEnumerable.First();

                        if (itemheader != null)
                        {
                            firstIdentify = itemheader.DeviceIdentity;
                        }
                    }
                    this.isTips = true;
                    this.SetNoConnectMessage(DeviceConnectType.preparedate);
                }

                try
                {
                    // Blocks this loader thread until the device's music database is ready.
                    ipod.WaitForMusicDBReady();
                    
                }
                catch (BaseImobieTransLibException ex)
                {
                    // Invoke waits for the modal message, so isLoadDevices is already updated when
                    // the check below runs. A missing-database message removes the tab and stops
                    // the load; any other library error is only shown.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageView messagediag = new MessageView();
                        String msg = string.Format(LanguageResManager.GetResourceValue(ex.MessageId), ex.MsgParas);
                        MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                        messagediag.DataContext = msgVM;
                        messagediag.Topmost = true;
                        messagediag.ShowDialog();
                        if (ex.MessageId != null && ex.MessageId.Contains("MSG_COM_Device_Database_Not_Exist"))
                        {
                            this.DeleteTabByKey(identify);
                            isLoadDevices = false;
                        }
                    })); 
                
                }
                if (isLoadDevices)
                {
                    // Gives the tab the device's real name and a static icon in place of the
                    // loading text and animated icon.
                    headerviewModel.DeviceName = ipod.DeviceInfo.DeviceName;
                    if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPhone || ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iTouch)
                    {
                        headerviewModel.DeviceImagePath = "/Resources/Image/Common/iphone-icon.png";
                    }
                    else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPad)
                    {
                        headerviewModel.DeviceImagePath = "/Resources/Image/Common/ipad-icon.png";
                    }
                    else
                    {
                        headerviewModel.DeviceImagePath = "/Resources/Image/Common/ipod-icon.png";
                    }
                    // Pauses a second before building the menu. CreateSoftWareMainMenu builds a
                    // menu only once per identity, so a menu already made by CreateConnTabInfo is
                    // kept.
                    Thread.Sleep(1000);
                    this.CreateSoftWareMainMenu(identify, true);
                    //加载Notes文件，加载完设备中的Note.db 
                    if (softwareInfo.IsSupportApp)
                    {
                        this.LoadAppInfo(identify);
                    }                  
                    // Only from here on can the tab be closed and clicked.
                    headerviewModel.VisibilityClose = Visibility.Visible;
                    headerviewModel.IsTabEnabled = true;
                    // IsSwitch marks a tab that ValidateDevicesConn or ValidateRemoveDevices moved
                    // between USB and Wi-Fi. If that tab is on screen, its menu is shown and the
                    // overlay fades out.
                    if (headerviewModel.IsSwitch)
                    {
                        //转换完成界面需要更换成功！
                        IEnumerable<TabHeaderViewModel> HeaderVmEnumerabl = this.TabButtonControlList.Where(p => p.DeviceIdentity == identify);
                        // The tab is looked up again because it may have been removed while this
                        // thread waited and loaded.
                        if (HeaderVmEnumerabl != null && HeaderVmEnumerabl.Count() > 0)
                        {
                            if (headerviewModel.IsSelectTab)
                            {
                                //显示点击设备成功的项
                                ChangeLeftMenu(headerviewModel.DeviceIdentity);
                                NoConnectOpacityAnimation(false);                              
                            }
                            // Item counting and database backup each run on their own thread.
                            this.LoadMuiscDB(ipod, identify);
                            BackupDeviceDB(ipod);
                        }
                    }
                    else
                    {
                        IEnumerable<TabHeaderViewModel> HeaderVmEnumerabl = this.TabButtonControlList.Where(p => p.DeviceIdentity == identify);
                        if (HeaderVmEnumerabl != null && HeaderVmEnumerabl.Count() > 0)
                        {
                            this.LoadMuiscDB(ipod, identify);
                            BackupDeviceDB(ipod);
                            // With no overlay border, or while the overlay still covers the
                            // content, the view switches to the device page. Once the overlay is
                            // hidden, the current page stays. This runs on the loading thread, so the
                            // border, a UI-thread control, is read through its dispatcher.
                            if (this.OpacityNoConnectBorder == null || this.OpacityNoConnectBorder.Dispatcher.Invoke(() => this.OpacityNoConnectBorder.Visibility) == Visibility.Visible)
                            {
                                this.ChangeToDevicePage();
                            }
                        }
                    } 
                    // The threads started above are not awaited; the sync session ends right after
                    // they start.
                    ipod.EndSync();
                }
            }
            else
            {                       
                try
                {
                    // Fallback path: either no tab matched or the device object is gone. After a
                    // one-second pause, a non-Wi‑Fi device that still exists goes back through
                    // IPodLoadFinish, which calls this method again. A device therefore waits in
                    // one-second steps until its tab appears, unless single-tab mode (XMAS, with
                    // another tab open) gave it none, as StructureDeviceTabView does.
                    Thread.Sleep(1000);
                    // A Wi-Fi identity that is still registered loads its data without a tab
                    // update: it waits for the database, builds the menu and app model, counts
                    // items and starts the backup.
                    if (identify.Contains(DeviceBaseInfo.WIFI))
                    {
                        bool isWifi = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(identify);
                        if (isWifi)
                        {
                            try
                            {
                                //更改设备选项卡为已连接状态   
                                ipod.WaitForMusicDBReady();
                            }
                            catch (BaseImobieTransLibException ex)
                            {
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageView messagediag = new MessageView();
                                    String msg = string.Format(LanguageResManager.GetResourceValue(ex.MessageId), ex.MsgParas);
                                    MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                                    messagediag.DataContext = msgVM;
                                    messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                                    messagediag.ShowDialog();
                                }));  
                            }
                            this.CreateSoftWareMainMenu(identify, true);
                            //加载Notes文件，加载完设备中的Note.db 
                            if (softwareInfo.IsSupportApp)
                            {
                                this.LoadAppInfo(identify);
                            }                           
                            this.LoadMuiscDB(ipod, identify);
                            BackupDeviceDB(ipod);
                            ipod.EndSync();
                        }
                    }
                    else if (ipod != null && !(softwareInfo.ProgramBaseInfo.AppType == (ProgramType)((int)ApplyArea.XMAS) && IsCheckExistTabs()))
                    {
                        //加载其他正在加载中的USB设备的数据
                        this.IPodLoadFinish(identify);
                    }
                    else
                    {
                        // In the remaining case, the first tab with this identity is removed if
                        // there is one; when no tab matches, Remove changes nothing.
                        if(HeaderVmEnumerable!=null)
                        {
                            this.TabButtonControlList.Remove(HeaderVmEnumerable.FirstOrDefault());
                        }
                    }
                }
                catch (OverflowException ex)
                {
                    // An OverflowException removes the device's tabs on the UI thread and is
                    // logged.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        this.DeleteTabByKey(identify);
                    }));
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error); 
                }
            }
        }

        /// <summary>
        /// 打开服务失败时提示
        /// </summary>
        public void OpenServiceFaild()
        {
            bool? result = false;
            SoftwareInfo softInfo = SoftwareInfo.getInstence();
            // A build that uses its own library copy, or that is not the full version, shows a
            // message naming the product. If the user confirms, the full-version download address
            // opens in the system's default handler.
            if (softInfo.SelfDll || !softInfo.IsFull)
            {
                // BeginInvoke queues the dialog and returns at once, so the caller never waits for
                // the user. The result is read only inside the queued delegate.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageView messagediag = new MessageView(true);
                    String msg = string.Format(LanguageResManager.GetResourceValue("Message_Listen_IPhone_Sevice_Failed"), SoftwareInfo.getInstence().ProductName);
                    MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                    messagediag.DataContext = msgVM;
                    messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                    messagediag.ShowDialog();
                    result = msgVM.DiaResult;
                    if (result == true)
                    {
                        UrlEntity urlEntity = new UrlEntity();
                        System.Diagnostics.Process.Start(urlEntity.DownFullVersionUrl);
                    }
                }));
                return;
            }
            // Every other build shows the plain failure message.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                MessageView messagediag = new MessageView();
                String msg = LanguageResManager.GetResourceValue("Message_Listen_IPhone_Sevice_FailedA");
                MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                messagediag.DataContext = msgVM;
                messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                messagediag.ShowDialog();
            }));
        }

        /// <summary>
        /// 切换到设备页面
        /// </summary>
        public void ChangeToDevicePage()
        {
            // Needs firstIdentify, which the first UpdateTabInfoLoadData call sets, plus the
            // shared device model and at least one tab.
            if (!String.IsNullOrEmpty(this.firstIdentify) && this.DevicesViewModel != null && this.TabButtonControlList != null && this.TabButtonControlList.Count > 0)
            {
                // The target tab is the selected one. If none is selected, it is the tab for
                // firstIdentify, and if that tab is gone too, the last tab.
                IEnumerable<TabHeaderViewModel> selectEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsSelectTab);
                TabHeaderViewModel tabhead = null;
                if (selectEnumerable != null && selectEnumerable.Count() > 0)
                {
                    tabhead = selectEnumerable.First();
                }
                else
                {
                    IEnumerable<TabHeaderViewModel> firstEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == firstIdentify);
                    if (firstEnumerable != null && firstEnumerable.Count() > 0)
                    {
                        tabhead = firstEnumerable.First();
                    }
                    else
                    {
                        tabhead = this.TabButtonControlList.Last();
                    }
                }
                // isChangePage lets only the first call switch pages until LogoutValues clears the
                // flag. For example, when two devices finish loading in turn, the first moves the
                // view to its page and the second leaves the view alone.
                if (!this.isChangePage)
                {
                    try
                    {
                        this.isChangePage = true;
                        // The selection is set on the calling thread. The tab background and the
                        // menu switch are UI work and go through Invoke.
                        tabhead.IsSelectTab = true;
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            ImageBrush ImgBrush = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-sel.png")));
                            tabhead.TabControl.tabBorder.Background = ImgBrush;
                            this.ChangeLeftMenu(tabhead.DeviceIdentity);
                        }));
                        this.SetNoConnectMessage(DeviceConnectType.loadingview);
                    }
                    catch (Exception ex)
                    {
                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    }
                    // When a device object backs the tab, the overlay waits for the device home
                    // page. When none does, the tab turns back into the placeholder.
                    IPod ipod = CIPodManager.getInstence().GetCIPodByKey(tabhead.DeviceIdentity);
                    if (ipod != null)
                    {
                        if (!tabhead.IsiTunesLib)
                        {
                            //等待设备首页加载完成后再隐藏无连接界面
                            Boolean isExist = false;
                            // Polls up to 11 times, 300 ms apart, so about 3.3 s at most. The wait
                            // ends early, after another 500 ms, once the device has cached page
                            // models and LoadControl shows a DeviceInfoView. Without an overlay
                            // border the full wait always runs. Then the overlay fades out.
                            Int32 waitCount = 0;
                            do
                            {
                                isExist = this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(tabhead.DeviceIdentity);
                                if (this.OpacityNoConnectBorder != null)
                                {
                                    if (isExist && this.LoadControl is DeviceInfoView)
                                    {
                                        Thread.Sleep(500);
                                        break;
                                    }
                                }
                                Thread.Sleep(300);
                                waitCount++;
                            } while (waitCount <= 10);
                            this.NoConnectOpacityAnimation(false);
                        }
                    }
                    else
                    {
                        // The device has gone: the reconnect prompt is shown and the tab reset to
                        // the placeholder look with an empty identity.
                        this.SetNoConnectMessage(DeviceConnectType.reconnect);
                        tabhead.IsNoConnect = true;
                        tabhead.VisibilityClose = Visibility.Hidden;
                        tabhead.DeviceName = LanguageResManager.GetResourceValue("NoConnect_ConnTips_tabTitle");
                        tabhead.DeviceImagePath = "/Resources/Image/Common/usb.png";
                        tabhead.VisibilityCharging = Visibility.Hidden;
                        tabhead.DeviceIdentity = "";
                    }
                }
            }
        }

        /// <summary>
        /// 有需要创建XML档时
        /// </summary>
        /// <param name="RunHelperExe">是否执行helper</param>
        public void OnNeedCreateXMLEvent(ref bool RunHelperExe)
        {
            bool result = false;
            // Invoke returns only after the modal message has closed and the delegate has set
            // result to true, so the loop below does not run and RunHelperExe keeps the value the
            // caller passed in.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MessageView messagediag = new MessageView();
                String msg = string.Format( LanguageResManager.GetResourceValue("MSG_DeviceInfo_Restore_DeviceInfo"),SoftwareInfo.getInstence().ProductName);
                MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                messagediag.DataContext = msgVM;
                messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                messagediag.ShowDialog();
                result = true;
            }));
            while (!result)
            {
                RunHelperExe = result;
            }
        }

        /// <summary>
        /// 加载Notes文件，加载完设备中的Note.db        
        /// </summary>
        /// <param name="IdentifyKey"></param>
        private void LoadAppInfo(String IdentifyKey)
        {
            try
            {
                // Reads the device's menu. A device with no menu yet makes the indexer throw
                // KeyNotFoundException, which the catch below logs.
                ObservableCollection<LeftMenuDetailViewModel> leftMenuView = this.DevicesViewModel.DictionaryLeftMenu[IdentifyKey];
                foreach (LeftMenuDetailViewModel menuItem in leftMenuView)
                {
                    // Only the Applications entry matters, and the loop stops after the first one
                    // it finds.
                    if (menuItem.MenuResKey == LeftTreeNodesEnum.Category_Applications)
                    {
                        #region 存在应用程序节点
                        // A device with no cached models gets a new dictionary holding an
                        // ApplicationViewModel under the menu title, and the check right after
                        // finds it and stops. An existing dictionary gets the model only if the
                        // title is missing. The iBooks page later looks this model up by the
                        // localized Category_Applications text.
                        Dictionary<String, ViewModelBase> deviceDictionary = null;
                        if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(IdentifyKey))
                        {
                            deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[IdentifyKey];
                        }
                        else
                        {
                            deviceDictionary = new Dictionary<string, ViewModelBase>();
                            ApplicationViewModel appViewModel = new ApplicationViewModel(IdentifyKey);
                            deviceDictionary.Add(menuItem.MenuTitle, appViewModel);
                            this.DevicesViewModel.DictionaryDeviceControl.Add(IdentifyKey, deviceDictionary);
                        }
                        if (deviceDictionary != null)
                        {
                            if (deviceDictionary.ContainsKey(menuItem.MenuTitle))
                            {
                                break;
                            }
                            else
                            {
                                ApplicationViewModel appViewModel = new ApplicationViewModel(menuItem.IdentifyKey);
                                if (!deviceDictionary.ContainsKey(menuItem.MenuTitle))
                                {
                                    deviceDictionary.Add(menuItem.MenuTitle, appViewModel);
                                }
                                break;
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 设置没有连接加载的信息
        /// </summary>
        /// <param name="ConnectType"></param>
        private void SetNoConnectMessage(DeviceConnectType ConnectType)
        {
            // Marshals to the UI thread and waits. Without the placeholder view or its model, no
            // prompt is changed.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (this.NoConnectViewControl != null)
                {
                    NoConnectViewModel noConnectViewModel = this.NoConnectViewControl.DataContext as NoConnectViewModel;
                    if (noConnectViewModel != null)
                    {
                        noConnectViewModel.updateConnectPrompt(ConnectType);
                    }
                }
            }));
        }

        /// <summary>
        /// 创建新的一个选项卡      
        /// </summary>
        private void CreateNewTabInfo(DeviceBaseInfo baseInfo,bool loadFinish)
        {
            // Appends a loading tab (PodloadFinish false), then builds the left menu. IsFirst is
            // true only when the new tab is the only one in the list.
            this.CreateDeviceTabInfo(baseInfo, false, loadFinish);
            Boolean IsFirst = false;
            if (TabButtonControlList.Count == 1)
            {
                IsFirst = true;
            }
            this.CreateSoftWareMainMenu(baseInfo.Serialnumber, IsFirst);
        }

        /// <summary>
        /// 创建左侧菜单
        /// </summary>
        public void CreateSoftWareMainMenu(string identify, Boolean IsFirst)
        {
            // No menu is built for an identity with no device object.
            IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identify);
            if (ipod != null)
            {
                try
                {
                    //检查是不是IOS5的设备
                    if (ipod.DeviceInfo.IsAirSync && !CommonTools.CheckIOS5iTunesSupport())
                    {
                        // A device that needs the iOS 5 sync service without matching iTunes
                        // support loses its tab and gets no menu. The same test runs again after
                        // registration, before the menu is built.
                        this.DeleteTabByKey(identify);
                        GC.Collect();
                        return;
                    }
                    //统计安装iTunesDb的安装器打开个数
                    this.RegisterDevice(identify);

                    //ok,切换到USB的iPod，加载控制核心的信息，数据信息，设备信息的功能菜单   
                    ipod.UIDisplay = true;

                    //检查是不是IOS5的设备
                    if (ipod.DeviceInfo.IsAirSync && !CommonTools.CheckIOS5iTunesSupport())
                    {
                        this.DeleteTabByKey(identify);
                        return;
                    } 
                }
                catch (Exception ex)
                {
                    // An error in the checks, the registration or the display flag is logged, and
                    // menu building still goes on.
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }                

                if (DevicesViewModel != null)
                {
                    try
                    {                        
                        SoftwareInfo softInfo = SoftwareInfo.getInstence();

                        ObservableCollection<LeftMenuDetailViewModel> observableCollection = new ObservableCollection<LeftMenuDetailViewModel>();

                        // The menu map is created on first use. A menu is built only once per
                        // identity, so later calls for a known device change nothing.
                        if (DevicesViewModel.DictionaryLeftMenu == null)
                        {
                            DevicesViewModel.DictionaryLeftMenu = new Dictionary<String, ObservableCollection<LeftMenuDetailViewModel>>();
                        }
                        if (!DevicesViewModel.DictionaryLeftMenu.ContainsKey(identify))
                        {
                            // Picks the Summary icon key: iPad, the phone icon for iPhone and iPod
                            // touch, and iPod for any other type.
                            String CategoryImagePath = "";
                            if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPad)
                            {
                                CategoryImagePath = "Image_Summary_ipad";
                            }
                            else if (ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iPhone || ipod.DeviceInfo.DeviceType == DeviceTypeEnum.iTouch)
                            {
                                CategoryImagePath = "Image_Summary_iphone";
                            }
                            else
                            {
                                CategoryImagePath = "Image_Summary_ipod";
                            }
                            //Category_Summary节点 
                            CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Summary, CategoryImagePath, false);

                            // Entries are appended in display order. Media entries need media
                            // support, Playlist is left out for the XMAS type, and the video,
                            // podcast and iTunes U entries follow the device's capabilities.
                            if (softInfo.IsSupportMedia)
                            {
                                //Category_Playlist节点 
                                if (softInfo.ProgramBaseInfo.AppType != (ProgramType)((int)ApplyArea.XMAS))
                                {
                                    CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Playlist, "Image_Playlist", true);
                                }                                
                                
                                //Category_Music节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Music, "Image_Music", true);
                            }

                            if (softInfo.IsSupportMedia && ipod.DeviceInfo.IsSupportVideo)
                            {
                                //Category_Movies节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Movies, "Image_Movies", true);
                                //Category_TVShow节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_TVShow, "Image_TVShow", true);
                                //Category_MusicVideo节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_MusicVideo, "Image_MusicVideo", true);
                            }
                            if (softInfo.IsSupportMedia && ipod.DeviceInfo.IsSupportiPodcast)
                            {
                                //Category_PodCasts节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_PodCasts, "Image_PodCasts", true);
                            }

                            if (softInfo.IsSupportMedia && ipod.DeviceInfo.IsSupportiTunesU)
                            {
                                //Category_iTunesU节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_iTunesU, "Image_iTunesU", true);
                            }
                            // Apps need an iOS device, app support and a connection other than the
                            // camera kit.
                            if ((ipod.DeviceInfo.IsIosDevice && softInfo.IsSupportApp) && (ipod.PodConnectType != ConnetTypeEnum.CameraKit))
                            {
                                //Category_Applications节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Applications, "Image_Applications", true);
                            }
                            if (softInfo.IsSupportMedia && ipod.DeviceInfo.IsIosDevice)
                            {
                                //Category_iBooks节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_iBooks, "Image_iBooks", true);
                            }
                            //照片   
                            if (softInfo.IsSupportPhoto)
                            {
                                // Photos need device firmware 4.0 or later. Version compares part
                                // by part, and a missing part counts as -1, so the limit has two
                                // parts: 4.0, 4.2 and 4.0.0 pass and 3.1.3 fails. A version string
                                // with fewer than two parts throws; the catch below logs it, and
                                // the menu is then never stored.
                                Version criticalVer = new Version("4.0");
                                Version deviceVer = new Version(ipod.DeviceInfo.Version);
                                if (deviceVer >= criticalVer)
                                {
                                    CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Photos, "Image_Photos", true);
                                }
                            }

                            // Audiobook follows media support alone; Ringtone also needs device
                            // support.
                            if (softInfo.IsSupportMedia)
                            {
                                //Category_Audiobook节点 
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Audiobook, "Image_Audiobook", true);

                                if (ipod.DeviceInfo.IsSupportRingtone)
                                {
                                    //Category_Ringtone节点 
                                    CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Ringtone, "Image_Ringtone", true);
                                }
                            }

                            // Voice memos and the file system appear only on iOS devices, and
                            // Storage needs storage support as well. File system and Storage pass
                            // IsCalculate false, so they show no item count.
                            if (ipod.DeviceInfo.IsIosDevice)
                            {
                                if (softInfo.IsSupportMedia)
                                {
                                    //Category_VoiceMemos节点 
                                    CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_VoiceMemos, "Image_VoiceMemos", true);
                                }
                                if (softInfo.IsSupportFileSystem)
                                {
                                    //Category_FileSystem节点  
                                    CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_FileSystem, "Image_FileSystem", false);
                                }
                            }
                            if (softInfo.IsSupportStorage && ipod.DeviceInfo.IsIosDevice)
                            {
                                //Category_Storage节点  
                                CreateMenuItem(ref observableCollection, identify, LeftTreeNodesEnum.Category_Storage, "Image_Storage", false);
                            }
                            //添加到设备级别TabHeaderViewModel
                            if (DevicesViewModel.DictionaryLeftMenu != null && !DevicesViewModel.DictionaryLeftMenu.ContainsKey(identify))
                            {
                                DevicesViewModel.DictionaryLeftMenu.Add(identify, observableCollection);
                            }
                            
                            if (DevicesViewModel.DictionaryLeftMenu == null)
                            {
                                DevicesViewModel.DictionaryLeftMenu = new Dictionary<string, ObservableCollection<LeftMenuDetailViewModel>>();
                            }

                            if (DevicesViewModel.DictionaryLeftMenu != null && !DevicesViewModel.DictionaryLeftMenu.ContainsKey(identify))
                            {
                                DevicesViewModel.DictionaryLeftMenu.Add(identify, observableCollection);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception, including a device version string that does not parse, is
                        // logged and leaves the identity without a stored menu. ChangeLeftMenu
                        // then tries to build it again the next time that device is shown.
                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 统计安装iTunesDB的安装器打开个数
        /// </summary>
        /// <param name="identify"></param>
        private void RegisterDevice(String identify)
        {
            IPod ipod = CIPodManager.getInstence().GetCIPodByKey(identify);
            if (ipod != null)
            {
                // Uses the serial from the device info rather than the key. IPodLoadFinish also
                // uses that bare serial for a USB tab, so the USB and Wi-Fi identities of one
                // device are looked up under the same serial.
                string deviceSerial = ipod.DeviceInfo.SerialNumber;
                
                DeviceRegInfo reg = DeviceRegInfo.getInstence();
                reg.GetDeviceRegIniInfoByKey(deviceSerial, true);
            }
        }

        /// <summary>
        /// 开启数据转换服务
        /// </summary>
        /// <param name="pod"></param>
        private void StartAthSyncService(IPod pod)
        {
            // Creates the iOS 5 service only when the software supports it and the device uses
            // AirSync.
            if (SoftwareInfo.getInstence().IsSupportAth && pod.DeviceInfo.IsAirSync)
            {
                pod.CreateIOS5Service();
            }
        }

        /// <summary>
        /// 加载左侧菜单根据数据
        /// </summary>
        /// <param name="MenuCollection"></param>
        /// <param name="key"></param>
        private void CreateMenuItem(ref ObservableCollection<LeftMenuDetailViewModel> MenuCollection, String IdentifyKey, LeftTreeNodesEnum TextKey, String IcoKey, Boolean IsCalculate)
        {
            try
            {
                MainMenuEntity menuEntity = new MainMenuEntity();
                // IsCalculate false hides the item-count badge. Summary, File system and Storage
                // are created this way.
                if (IsCalculate == false)
                {
                    menuEntity.VisibilityFileCount = Visibility.Hidden;
                }
                menuEntity.IsCalculate = IsCalculate;
                menuEntity.IdentifyKey = IdentifyKey;            
                // The title is the localized resource named after the enum value, and the icon is
                // the resource named by IcoKey. The count starts at "0" until CalculateFileCount
                // fills it in.
                menuEntity.TitleName = LanguageResManager.GetResourceValue(TextKey.ToString());
                // Summary is the default selected entry of every device menu.
                if (TextKey == LeftTreeNodesEnum.Category_Summary)
                {
                    menuEntity.SelectMenu = true;
                }
                menuEntity.ResKeyName = TextKey;
                menuEntity.MenuIcon = LanguageResManager.GetResourceValue(IcoKey);
                menuEntity.FilesCount = "0";
                LeftMenuDetailViewModel detailVM = new LeftMenuDetailViewModel(menuEntity);
                //第一个节点为默认选中，加载是检查左侧菜单
                if (TextKey == LeftTreeNodesEnum.Category_Summary)
                {
                    // If this device's tab is the one selected, its Summary commands go straight
                    // to the main toolbar.
                    IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsSelectTab);
                    if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0)
                    {
                        TabHeaderViewModel headViewModel = HeaderVmEnumerable.First();
                        if (headViewModel.DeviceIdentity == IdentifyKey)
                        {
                            this.Commands = detailVM.Commands;
                        }
                    }
                }
                // Selecting the item later raises IsSelected, which
                // OnLeftMenuDetailPropertyChanged turns into a page switch.
                detailVM.PropertyChanged += OnLeftMenuDetailPropertyChanged;
                MenuCollection.Add(detailVM);
            }
            catch (Exception ex)
            {
                // A failure is logged and that entry is left out of the menu.
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 左侧菜单属性变化事件,右侧视图布局相应的变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnLeftMenuDetailPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Totals for the new page start at zero and stay zero for pages that have no tracks.
            long size = 0;
            int files = 0;
            long times = 0;
            LeftMenuDetailViewModel leftMenuDetailView = sender as LeftMenuDetailViewModel;
            // Reacts only when an item becomes selected; deselection events pass through.
            if (e.PropertyName == "IsSelected" && leftMenuDetailView.IsSelected)
            {
                // While the settings page is showing, SetConfigInfo is called on the device's
                // cached "setting" model before the page changes.
                if (this.LoadControl is SettingView)
                {
                    SettingViewModel settingViewModel = this.GetSettingViewModel(leftMenuDetailView.IdentifyKey);
                    if (settingViewModel != null)
                    {
                        settingViewModel.SetConfigInfo();
                    }
                }
                // Each branch builds a new view and either reuses the device's cached model for
                // the menu title or creates and caches one. It then sets LoadControl, Commands,
                // DropCommand and the totals.
                switch (leftMenuDetailView.MenuResKey)
                {
                    case LeftTreeNodesEnum.Category_Summary:
                        {
                            DeviceInfoViewModel deviceInfoViewModel = null;
                            // Summary hides the navigation row and clears IsLoadMedia. It only
                            // reuses a cached DeviceInfoViewModel and never creates one, so the
                            // view may have no data until LoadDeviceInfoControl has run for the
                            // device.
                            NavRowPanel.Height = new GridLength(0);
                            this.IsLoadMedia = false;
                            this.CurrViewlayout = ViewLayout.Routine;

                              DeviceInfoView deviceInfoView = new DeviceInfoView();
                            if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                Dictionary<String, ViewModelBase> deviceInfoDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                if (deviceInfoDictionary != null && deviceInfoDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                {
                                    deviceInfoViewModel = deviceInfoDictionary[leftMenuDetailView.MenuTitle] as DeviceInfoViewModel;
                                }
                            }
                            deviceInfoView.DataContext = deviceInfoViewModel;
                            this.LoadControl = deviceInfoView;
                            this.Commands = leftMenuDetailView.Commands;
                            this.DropCommand = leftMenuDetailView.DropCommand;                                
                            this.TotalTextInfo = "";
                            break;
                        }
                    case LeftTreeNodesEnum.Category_Playlist:
                        {
                            this.CurrViewlayout = ViewLayout.Routine;
                            NavRowPanel.Height = new GridLength(0);
                            this.TotalVisibility = Visibility.Visible;
                            PlayListViewModel playlistViewModel = null;
                            PlayListView playlistView = new PlayListView();
                            // A device with no cached models yet gets its dictionary, so the model
                            // below is created and cached.
                            if (!this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                this.DevicesViewModel.DictionaryDeviceControl.Add(leftMenuDetailView.IdentifyKey, new Dictionary<String, ViewModelBase>());
                            }

                            if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                if (deviceDictionary != null)
                                {
                                    if (deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                    {
                                        playlistViewModel = deviceDictionary[leftMenuDetailView.MenuTitle] as PlayListViewModel;
                                        // A cached playlist model is refreshed before it is shown
                                        // again.
                                        playlistViewModel.RefreshMasterplayListvm();
                                    }
                                    else
                                    {
                                        playlistViewModel = new PlayListViewModel(leftMenuDetailView.IdentifyKey);
                                        // The new model is tied to the list control of this first
                                        // view. Later visits reuse the model without rebinding
                                        // that control.
                                        playlistViewModel.mediaListview = playlistView.PlayListDateView;
                                        deviceDictionary.Add(leftMenuDetailView.MenuTitle, playlistViewModel);
                                    }
                                }
                            }

                            playlistView.DataContext = playlistViewModel;                                 
                            this.LoadControl = playlistView;
                            this.Commands = leftMenuDetailView.Commands;
                            this.DropCommand = leftMenuDetailView.DropCommand;
                            // For example, three tracks of 200, 250 and 300 seconds give files 3
                            // and times 750, with size the sum of their byte counts. These totals
                            // use two decimal places.
                            if (playlistViewModel.PlaylistMediaTracks != null && playlistViewModel.PlaylistMediaTracks.Count > 0)
                            {
                                files = playlistViewModel.PlaylistMediaTracks.Count<TrackViewModel>();
                                times = playlistViewModel.PlaylistMediaTracks.Sum<TrackViewModel>(m => m.TimeSeconds);
                                size = playlistViewModel.PlaylistMediaTracks.Sum<TrackViewModel>(m => m.ByteCount);
                            }
                            this.TotalMediaInfo(files, times, size);
                            break;
                        }
                    case LeftTreeNodesEnum.Category_Music:
                    case LeftTreeNodesEnum.Category_Movies:
                    case LeftTreeNodesEnum.Category_TVShow:
                    case LeftTreeNodesEnum.Category_MusicVideo:
                    case LeftTreeNodesEnum.Category_PodCasts:
                    case LeftTreeNodesEnum.Category_iTunesU:
                    case LeftTreeNodesEnum.Category_iBooks:
                    case LeftTreeNodesEnum.Category_Audiobook:
                    case LeftTreeNodesEnum.Category_Ringtone:
                        {                                
                            this.CurrViewlayout = ViewLayout.Routine;//常规布局

                            // iBooks gets no routine or filter layout and no navigation row. The
                            // other media kinds get both layout buttons, the 34-pixel row and
                            // IsLoadMedia.
                            if (leftMenuDetailView.MenuResKey == LeftTreeNodesEnum.Category_iBooks)
                            {
                                //隐藏常规布局和筛选布局                                    
                                this.RoutineEnabled = false;
                                this.FilterEnabled = false;
                                NavRowPanel.Height = new GridLength(0);
                            }
                            else
                            {
                                this.RoutineEnabled = true;
                                this.FilterEnabled = true;
                                NavRowPanel.Height = new GridLength(RowHeight);
                                this.IsLoadMedia = true;
                            }
                             
                            // Resets the main window's layout radio button to Routine, matching
                            // CurrViewlayout.
                            if ( MainViewManager.getInstence().MainWindowObject !=null)
                            {                           
                                MainViewManager.getInstence().MainWindowObject.RadioRoutingBtn.IsChecked = true;
                            }

                            MediaListViewModel mediaListviewmodel = null;
                            this.TotalVisibility = Visibility.Visible;
                            // Both views are built here, the iBooks view only for iBooks. Which
                            // one is shown is decided after the model has been found.
                            MediaListView mediaListView = new MediaListView(leftMenuDetailView);
                            iBooksView iBooksView = null;
                            if (leftMenuDetailView.MenuResKey == LeftTreeNodesEnum.Category_iBooks)
                            {
                                iBooksView = new iBooksView();
                            }

                            
                            try
                            {
                                // A cached model is reused; otherwise a new one is made for the
                                // device and category. Either way its previous selection is
                                // cleared. A failure is logged and leaves the model null.
                                if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                                {
                                    Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                    if (deviceDictionary != null)
                                    {
                                        if (deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                        {
                                            mediaListviewmodel = deviceDictionary[leftMenuDetailView.MenuTitle] as MediaListViewModel;
                                        }
                                        else
                                        {
                                            mediaListviewmodel = new MediaListViewModel(leftMenuDetailView.IdentifyKey, leftMenuDetailView.MenuResKey);
                                        }
                                    }
                                    else
                                    {
                                        mediaListviewmodel = new MediaListViewModel(leftMenuDetailView.IdentifyKey, leftMenuDetailView.MenuResKey);
                                    }
                                }
                                else
                                {
                                    mediaListviewmodel = new MediaListViewModel(leftMenuDetailView.IdentifyKey, leftMenuDetailView.MenuResKey);
                                }
                                mediaListviewmodel.CleanSelectItems();//清空选择记录
                            }
                            catch (Exception ex)
                            {
                                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                            }
 
                            // The model is cached under the menu title, creating the device
                            // dictionary if needed, so the next visit reuses it.
                            if (mediaListviewmodel != null)
                            {
                                //系统提供的MediaListViewModel与MediaListView绑定DataContext，通过控件来加载它                                       
                                if (leftMenuDetailView.MenuResKey == LeftTreeNodesEnum.Category_iBooks)
                                {
                                    iBooksView.DataContext = mediaListviewmodel;
                                }
                                else
                                {
                                    mediaListView.DataContext = mediaListviewmodel;
                                }

                                if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                                {
                                    Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                    if (deviceDictionary != null)
                                    {
                                        if (!deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                        {
                                            deviceDictionary.Add(leftMenuDetailView.MenuTitle, mediaListviewmodel);
                                        }
                                    }
                                    else
                                    {
                                        Dictionary<String, ViewModelBase> subDictionary = new Dictionary<string, ViewModelBase>();
                                        subDictionary.Add(leftMenuDetailView.MenuTitle, mediaListviewmodel);
                                        this.DevicesViewModel.DictionaryDeviceControl.Add(leftMenuDetailView.IdentifyKey, subDictionary);
                                    }
                                }
                                else
                                {
                                    Dictionary<String, ViewModelBase> subDictionary = new Dictionary<string, ViewModelBase>();
                                    subDictionary.Add(leftMenuDetailView.MenuTitle, mediaListviewmodel);
                                    this.DevicesViewModel.DictionaryDeviceControl.Add(leftMenuDetailView.IdentifyKey, subDictionary);
                                }

                                // For iBooks, the page also records whether an iBooks app is
                                // installed, read from the cached Applications model found by its
                                // localized title. A missing model leaves the flag as it was.
                                if (leftMenuDetailView.MenuResKey == LeftTreeNodesEnum.Category_iBooks)
                                {
                                    try
                                    {
                                        LoadControl = iBooksView;
                                        Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                        if (deviceDictionary != null)
                                        {
                                            String appResourcesKey = LanguageResManager.GetResourceValue("Category_Applications");
                                            //肯定存在此值
                                            if (deviceDictionary.ContainsKey(appResourcesKey))
                                            {
                                                ApplicationViewModel appModel = deviceDictionary[appResourcesKey] as ApplicationViewModel;
                                                if (appModel != null)
                                                {
                                                    mediaListviewmodel.IsExistBooks = CheckIsExistiBooks(appModel);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                                    }
                                }
                                else
                                {
                                    LoadControl  = mediaListView;
                                }
                            }
 
                            // The list model gets the menu's drop command as well as the window,
                            // so the window and the list share one drop command.
                            this.Commands = leftMenuDetailView.Commands;
                            this.DropCommand = leftMenuDetailView.DropCommand;
                            mediaListviewmodel.DropCommand = leftMenuDetailView.DropCommand;

                            // Totals cover AllSelectTracks with two decimals. An empty list gives
                            // 0, 0, 0 and blank text.
                            if (mediaListviewmodel.AllSelectTracks != null && mediaListviewmodel.AllSelectTracks.Count > 0)
                            {
                                files = mediaListviewmodel.AllSelectTracks.Count<TrackViewModel>();
                                times = mediaListviewmodel.AllSelectTracks.Sum<TrackViewModel>(m => m.TimeSeconds);
                                size = mediaListviewmodel.AllSelectTracks.Sum<TrackViewModel>(m => m.ByteCount);
                            }
                            this.TotalMediaInfo(files, times, size);
                            break;
                        }
                    case LeftTreeNodesEnum.Category_VoiceMemos:
                        {
                            // Voice memos get no routine or filter layout and no navigation row,
                            // and IsLoadMedia is set.
                            this.CurrViewlayout = ViewLayout.Routine;
                            NavRowPanel.Height = new GridLength(0);
                            this.FilterEnabled = false;
                            this.RoutineEnabled = false;

                            this.TotalVisibility = Visibility.Visible;
                            if (!this.IsLoadMedia)
                            {
                                this.IsLoadMedia = true;
                            }
                            VoiceMemosViewModel voiceMemosViewModel = null;
                            VoiceMemosView Voice = new VoiceMemosView();
                            // Makes sure a device dictionary exists, then reuses the cached model
                            // with its selection cleared, or creates and caches a new one.
                            if (!this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                this.DevicesViewModel.DictionaryDeviceControl.Add(leftMenuDetailView.IdentifyKey, new Dictionary<String, ViewModelBase>());
                            }
                            if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                if (deviceDictionary != null)
                                {
                                    if (deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                    {
                                        voiceMemosViewModel = deviceDictionary[leftMenuDetailView.MenuTitle] as VoiceMemosViewModel;
                                        voiceMemosViewModel.CleanSelectItems();
                                    }
                                    else
                                    {
                                        voiceMemosViewModel = new VoiceMemosViewModel(leftMenuDetailView.IdentifyKey);
                                        deviceDictionary.Add(leftMenuDetailView.MenuTitle, voiceMemosViewModel);
                                    }
                                }
                            }
                            Voice.DataContext = voiceMemosViewModel;
                            this.LoadControl = Voice;
                            this.Commands = leftMenuDetailView.Commands;
                            this.DropCommand = leftMenuDetailView.DropCommand;
                            voiceMemosViewModel.DropCommand = leftMenuDetailView.DropCommand;
                            // Times are summed from each memo's Time and cast to long, and sizes
                            // from Size.
                            if (voiceMemosViewModel.VoiceMemosDetailCollection != null)
                            {
                                files = voiceMemosViewModel.VoiceMemosDetailCollection.Count;
                                times = (long)voiceMemosViewModel.VoiceMemosDetailCollection.Sum(v => v.Time);
                                size = voiceMemosViewModel.VoiceMemosDetailCollection.Sum(v => v.Size);
                            }
                            this.TotalMediaInfo(files, times, size);
                            break;
                        }
                    // File system and Storage only swap the commands and drop target; LoadControl
                    // keeps its current page.
                    case LeftTreeNodesEnum.Category_FileSystem:
                        this.Commands = leftMenuDetailView.Commands;
                        this.DropCommand = leftMenuDetailView.DropCommand;                            
                        break;
                    case LeftTreeNodesEnum.Category_Applications:
                        {
                            // Apps get no filter or routine layout and no navigation row.
                            FilterEnabled = false;
                            this.CurrViewlayout =  ViewLayout.Routine;//常规布局
                            this.RoutineEnabled = false;//常规布局按钮不可用
                           
                            NavRowPanel.Height = new GridLength(0);//没有列头
                            ApplicationView appView = new ApplicationView();
                            ApplicationViewModel appModel = null;
                            // A device with no cached models stops here: the layout flags change,
                            // but the page, commands and drop target stay as they were. When app
                            // support is on, LoadAppInfo creates that dictionary after the device
                            // loads.
                            if (!this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                break;
                            }
                            if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                if (deviceDictionary != null)
                                {
                                    if (deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                    {
                                        // A cached apps model has its selection cleared and sets
                                        // the main window's tool buttons from whether its data is
                                        // loaded.
                                        appModel = deviceDictionary[leftMenuDetailView.MenuTitle] as ApplicationViewModel;
                                        appModel.CleanSelectItems();
                                        appModel.SetMainWidowToolBtn(appModel.IsLoadDate);
                                    }
                                    else
                                    {
                                        appModel = new ApplicationViewModel(leftMenuDetailView.IdentifyKey);
                                        deviceDictionary.Add(leftMenuDetailView.MenuTitle, appModel);
                                    }
                                }
                            }
                            appView.DataContext = appModel;
                            this.LoadControl = appView;
                            this.Commands = leftMenuDetailView.Commands;
                            this.DropCommand = leftMenuDetailView.DropCommand;
                            appModel.DropCommand = leftMenuDetailView.DropCommand;
                            break;
                        }
                    case LeftTreeNodesEnum.Category_Photos:
                        {
                            FilterEnabled = false;
                            this.CurrViewlayout = ViewLayout.Routine;//常规布局
                            this.RoutineEnabled = false;                                           
                            NavRowPanel.Height = new GridLength(0);

                            PhotosViewModel photoModel = null;
                            // Photos stop the same way when the device has no cached models.
                            if (!this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {
                                break;
                            }
                            if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(leftMenuDetailView.IdentifyKey))
                            {

                                Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[leftMenuDetailView.IdentifyKey];
                                if (deviceDictionary != null)
                                {
                                    if (deviceDictionary.ContainsKey(leftMenuDetailView.MenuTitle))
                                    {
                                        // A cached photo model recomputes its totals and clears
                                        // its selection. A new model is created with true as its
                                        // second argument, where CalculateFileCount passes false.
                                        photoModel = deviceDictionary[leftMenuDetailView.MenuTitle] as PhotosViewModel;
                                        photoModel.TotalCollection();
                                        photoModel.ClearSelectItems();
                                    }
                                    else
                                    {
                                        photoModel = new PhotosViewModel(leftMenuDetailView.IdentifyKey, true);
                                        deviceDictionary.Add(leftMenuDetailView.MenuTitle, photoModel);                               
                                    }
                                }
                            }
                            PhotosView photoView = new PhotosView();
                            photoView.DataContext = photoModel;
                            this.LoadControl = photoView;
                            this.Commands = leftMenuDetailView.Commands;
                            // The photo page takes no drop command.
                            this.DropCommand = null;
                            break;
                        }
                        
                    case LeftTreeNodesEnum.Category_Storage:
                        this.Commands = leftMenuDetailView.Commands;
                        this.DropCommand = leftMenuDetailView.DropCommand;
                        break;
                     default:
                         this.Commands = leftMenuDetailView.Commands;
                        this.DropCommand = leftMenuDetailView.DropCommand;
                        break;
                }
            }
        }
        /// <summary>
        /// 获取SettingViewModel
        /// </summary>
        /// <returns></returns>
        private SettingViewModel GetSettingViewModel(String IdentifyKey)
        {
            // Returns the device's cached model under the fixed key "setting". It returns null
            // when the identity is empty or unknown, or when the device has no such model.
            SettingViewModel settingViewModel = null;
            if (!String.IsNullOrEmpty(IdentifyKey) && this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(IdentifyKey))
            {
                Dictionary<String, ViewModelBase> deviceSettingDictionary = this.DevicesViewModel.DictionaryDeviceControl[IdentifyKey];
                if (deviceSettingDictionary.ContainsKey("setting"))
                {
                    settingViewModel = deviceSettingDictionary["setting"] as SettingViewModel;
                }
            }
            return settingViewModel;
        }


        /// <summary>
        /// 统计视图显示
        /// </summary>
        /// <param name="items"></param>
        /// <param name="times"></param>
        /// <param name="sizes"></param>
        public void TotalMediaInfo(int items, long times, long sizes)
        {
            // Uses two decimal places for the size by default.
            this.ShowTotalMedia(items, times, sizes, 2);
        }
        /// <summary>
        /// 统计视图显示2
        /// </summary>
        /// <param name="items"></param>
        /// <param name="times"></param>
        /// <param name="sizes"></param>
        /// <param name="decimalPoints"></param>
        public void TotalMediaInfo(int items, long times, long sizes, int decimalPoints)
        {
            this.ShowTotalMedia(items, times, sizes, decimalPoints);
        }
        /// <summary>
        /// 显示统计
        /// </summary>
        /// <param name="items"></param>
        /// <param name="times"></param>
        /// <param name="sizes"></param>
        /// <param name="decimalPoints"></param>
        private void ShowTotalMedia(int items, long times, long sizes, int decimalPoints)
        {
            // The text is blank when there are no items and no bytes; a time alone produces no
            // text.
            if (items == 0 && sizes == 0)
            {
                this.TotalTextInfo = "";
            }
            else
            {
                StringBuilder total = new StringBuilder();
                // The count prefix uses the plural resource above one, the singular resource at
                // exactly one, and nothing at zero. For example, items 1 gives "1" followed by the
                // singular word; items 0 with a non-zero size gives only the time and size.
                if (items > 1)
                {
                    total.Append(items + LanguageResManager.GetResourceValue("Message_MainWindowCount_Items"));
                }
                else if (items == 1)
                {
                    total.Append(items + LanguageResManager.GetResourceValue("Message_MainWindowCount_Item"));
                }
                //计算得到媒体时间的字符串                
                total.Append(Helpers.GetTimeString(times, false) + " " + CommonTools.GetFileSizeString(sizes, decimalPoints));
                // The time helper writes English unit words. These three are replaced with
                // localized words across the whole string, in the order seconds, minutes, hours.
                string strtotal = total.ToString();
                strtotal = strtotal.Replace("seconds", LanguageResManager.GetResourceValue("Message_MainWindowCount_Seconds"));
                strtotal = strtotal.Replace("minutes", LanguageResManager.GetResourceValue("Message_MainWindowCount_Minutes"));
                strtotal = strtotal.Replace("hours", LanguageResManager.GetResourceValue("Message_MainWindowCount_Hours"));
                this.TotalTextInfo = strtotal;
            }
        }

        /// <summary>
        /// 删除选项卡根据内部的Key
        /// </summary>
        /// <param name="identify"></param>
        public void DeleteTabByKey(string identify)
        {
            try
            {
                // The device object is ejected and destroyed first, so CheckRemoveTabIndexOf later
                // finds no device to eject for this identity.
                IPod _ipod_ = CIPodManager.getInstence().GetCIPodByKey(identify);
                if (_ipod_ != null)
                {
                    _ipod_.Eject();
                    CIPodManager.getInstence().DestoryCIPodByKey(identify);
                }
                IEnumerable<TabHeaderViewModel> headerVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == identify);
                List<TabHeaderViewModel> tabheaderEnumerable = null;
                if (headerVmEnumerable != null && headerVmEnumerable.Count() > 0)
                {
                    // ToList takes a snapshot, because CheckRemoveTabIndexOf removes tabs from the
                    // collection and would break a live Where query partway through the loop.
                    tabheaderEnumerable = headerVmEnumerable.ToList();
                }
                if (tabheaderEnumerable != null && tabheaderEnumerable.Count() > 0)
                {
                    Int32 RemoveTabIndexOf = 0;
                    Int32 TotalCount = 0;
                    foreach (TabHeaderViewModel tabHeader in tabheaderEnumerable)
                    {
                        // The index and count are read fresh for each tab, because earlier
                        // removals shift them.
                        RemoveTabIndexOf = this.TabButtonControlList.IndexOf(tabHeader);
                        TotalCount = this.TabButtonControlList.Count(); 
                        this.CheckRemoveTabIndexOf(RemoveTabIndexOf, TotalCount,tabHeader);
                    }
                }
                // A removed tab was counted down by CheckRemoveTabIndexOf; without a tab the count
                // drops here. DeviceCount never drops below zero here.
                else if (Device.DeviceCount > 0)
                {
                    Device.DeviceCount -= 1;
                }
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Errors are logged, so callers on loader threads get no exception.
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 创建iTunesLib选项卡
        /// </summary>
        private TabHeaderViewModel CreateiTunesLibTabInfo()
        {
            TabButtonControl buttonControl = new TabButtonControl();
            TabHeaderViewModel tabHeadViewModel = new TabHeaderViewModel();
            tabHeadViewModel.TabControl = buttonControl;
            tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/iTunes.png";
            // The library tab starts disabled, unselected and named "loading", with no close,
            // charging or Wi-Fi icon.
            tabHeadViewModel.IsTabEnabled = false;
            tabHeadViewModel.IsSelectTab = false;
            tabHeadViewModel.TabBgImagePath = new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-no.png"));
            tabHeadViewModel.VisibilityClose = Visibility.Hidden;
            tabHeadViewModel.DeviceName = LanguageResManager.GetResourceValue("iTunesLibrary_ConnTips_Loading_tabTitle");
            tabHeadViewModel.VisibilityCharging = Visibility.Hidden;
            tabHeadViewModel.VisibilityWifi = Visibility.Hidden;
            tabHeadViewModel.IsNoConnect = false;
            tabHeadViewModel.IsiTunesLib = true;
            // The handler is attached after IsSelectTab is set, so the initial false value
            // triggers nothing.
            tabHeadViewModel.PropertyChanged += new PropertyChangedEventHandler(OnTabHeaderViewModelPropertyChanged);
            buttonControl.DataContext = tabHeadViewModel;
            // Index 0 keeps the library tab first, which SelectLastTab, SelectOthersTab and
            // CheckRemoveTabIndexOf count on.
            TabButtonControlList.Insert(0, tabHeadViewModel);
            return tabHeadViewModel;
        }

        /// <summary>
        /// 创建一个新的设备选项卡
        /// </summary>
        /// <param name="baseInfo">设备基本信息</param>
        /// <param name="IsNoConnect">是否为无连接</param>
        /// <param name="PodloadFinish">设备是否加载完成</param>
        private void CreateDeviceTabInfo(DeviceBaseInfo baseInfo, Boolean IsNoConnect, Boolean PodloadFinish)
        {
            TabButtonControl buttonControl = new TabButtonControl();
            TabHeaderViewModel tabHeadViewModel = new TabHeaderViewModel();
            //大于5个的时候显示切换面板并隐藏新的选项卡
            if (TabButtonControlList.Count > 4)
            {
                // For example, with five tabs already present the new sixth tab starts collapsed
                // and the arrow panel appears. With four or fewer the panel is hidden.
                TabSwitchPanel = Visibility.Visible;
                tabHeadViewModel.BorderVisibility = Visibility.Collapsed;
            }
            else
            {
                TabSwitchPanel = Visibility.Collapsed;
            }
            tabHeadViewModel.DeviceIdentity = baseInfo.Serialnumber;
            tabHeadViewModel.TabControl = buttonControl;


            //判断设备是否加载完成
            if (PodloadFinish)
            {
                // A loaded tab gets a static icon: iPhone gets the phone icon, iPad the tablet
                // icon, and any other type, iPod touch included, the iPod icon. The placeholder
                // gets the USB icon. Loaded tabs are enabled and get the selected background.
                if (!IsNoConnect)
                {
                    if (baseInfo.Devicetype == DeviceTypeEnum.iPhone)
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/iphone-icon.png";
                    }
                    else if (baseInfo.Devicetype == DeviceTypeEnum.iPad)
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/ipad-icon.png";
                    }
                    else
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/ipod-icon.png";
                    }
                }
                else
                {
                    tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/usb.png";                    
                }    
                tabHeadViewModel.IsTabEnabled = true;
                tabHeadViewModel.TabBgImagePath = new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-sel.png"));
            }
            else
            {
                // Loading tabs get animated .gif icons and stay disabled. The first tab added to
                // an empty list is also selected.
                if (IsNoConnect)
                {
                    tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/usb.png";                    
                }
                else
                {
                    if (baseInfo.Devicetype == DeviceTypeEnum.iPhone || baseInfo.Devicetype == DeviceTypeEnum.iTouch)
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/iphone-icon.gif";
                    }
                    else if (baseInfo.Devicetype == DeviceTypeEnum.iPad)
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/ipad-icon.gif";
                    }
                    else
                    {
                        tabHeadViewModel.DeviceImagePath = "/Resources/Image/Common/ipod-icon.gif";
                    }

                    if ((TabButtonControlList != null) && (TabButtonControlList.Count == 0))
                    {
                        // Set before the change handler is attached further down, so this initial
                        // selection does not run OnTabHeaderViewModelPropertyChanged.
                        tabHeadViewModel.IsSelectTab = true;
                        tabHeadViewModel.TabBgImagePath = new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-sel.png"));
                    }
                    else
                    {
                        tabHeadViewModel.TabBgImagePath = new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-no.png"));
                    }
                }
                tabHeadViewModel.IsTabEnabled = false;
            }
            // A loading tab shows the "loading" text until UpdateTabInfoLoadData puts in the
            // device name.
            if (PodloadFinish)
            {
                tabHeadViewModel.DeviceName = baseInfo.Devicename;
            }
            else
            {
                tabHeadViewModel.DeviceName = LanguageResManager.GetResourceValue("DeviceInfo_Text_loading");
            }

            if (baseInfo.Connecttype == ConnectType.Usb)
            {
                tabHeadViewModel.VisibilityCharging = Visibility.Visible;
                tabHeadViewModel.VisibilityWifi = Visibility.Hidden;
            }
            else
            {
                tabHeadViewModel.VisibilityCharging = Visibility.Hidden;
                tabHeadViewModel.VisibilityWifi = Visibility.Visible;
            }            
            if (IsNoConnect)
            {
                // The placeholder never shows a close or charging icon, and it also makes the
                // no-connect panel visible.
                tabHeadViewModel.VisibilityClose = Visibility.Hidden;
                //无连接时，隐藏充电电池并标识为无连接
                tabHeadViewModel.VisibilityCharging = Visibility.Hidden;
                tabHeadViewModel.IsNoConnect = true;
                this.NoConnectPanelVisibility = Visibility.Visible;
            }
            else
            {
                //如果加载完成，显示关闭托，防止在加载中时移除掉
                if (PodloadFinish)
                {                    
                    tabHeadViewModel.VisibilityClose = Visibility.Visible;
                }
                else
                {
                    tabHeadViewModel.VisibilityClose = Visibility.Hidden;
                }
                if (baseInfo.Connecttype == ConnectType.Wifi)
                {
                    tabHeadViewModel.VisibilityWifi = Visibility.Visible;
                    tabHeadViewModel.VisibilityCharging = Visibility.Hidden;                    
                }
                else
                {
                    tabHeadViewModel.VisibilityWifi = Visibility.Hidden;
                    tabHeadViewModel.VisibilityCharging = Visibility.Visible;
                }
                tabHeadViewModel.IsNoConnect = false;
                //隐藏无连接时
                if (PodloadFinish)
                {
                    // A device tab added as already loaded fades the overlay out straight away.
                    this.NoConnectOpacityAnimation(false);
                }
            }
            tabHeadViewModel.PropertyChanged += new PropertyChangedEventHandler(OnTabHeaderViewModelPropertyChanged);
            buttonControl.DataContext = tabHeadViewModel;
            TabButtonControlList.Add(tabHeadViewModel);
            // IsInited becomes true once any tab has been added, the constructor's placeholder
            // included.
            this.IsInited = true;
        }

        /// <summary>
        /// 加载设备主页信息
        /// </summary>
        /// <param name="Serialnumber"></param>
        /// <param name="menuviewmodel"></param>
        private void LoadDeviceInfoControl(String Serialnumber, LeftMenuDetailViewModel menuviewmodel)
        {
            try
            {
                DeviceInfoView DeviceView = new DeviceInfoView();
                // A cached DeviceInfoViewModel under the menu title is reused. Otherwise a new one
                // is built from the device's tab header, loaded and cached. If no tab has this
                // identity, the view is shown without data.
                if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(Serialnumber))
                {
                    Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[Serialnumber];
                    if (deviceDictionary.ContainsKey(menuviewmodel.MenuTitle))
                    {
                        DeviceInfoViewModel DeviceInfo = deviceDictionary[menuviewmodel.MenuTitle] as DeviceInfoViewModel;
                        DeviceView.DataContext = DeviceInfo;
                    }
                    else
                    {
                        IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>( t => t.DeviceIdentity == Serialnumber);
                        if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0)
                        {
                            TabHeaderViewModel headerVM = HeaderVmEnumerable.First();
                            DeviceInfoViewModel DeviceInfo = new DeviceInfoViewModel(Serialnumber, headerVM);
                            DeviceInfo.LoadDeviceInfo();
                            DeviceView.DataContext = DeviceInfo;
                            deviceDictionary.Add(menuviewmodel.MenuTitle, DeviceInfo);
                        }
                    }
                }
                else
                {
                    // A device with no model dictionary yet gets one through
                    // CreateDeviceDictionary.
                    IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.DeviceIdentity == Serialnumber);
                    if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0)
                    {
                        TabHeaderViewModel headerVM = HeaderVmEnumerable.First();
                        this.CreateDeviceDictionary(Serialnumber, menuviewmodel, DeviceView, headerVM);
                    }
                }
                // The view is shown in every case. ChangeToDevicePage waits for exactly this
                // DeviceInfoView together with the cache entry.
                this.LoadControl = DeviceView;
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 创建设备信息词典
        /// </summary>
        /// <param name="Serialnumber"></param>
        /// <param name="menuviewmodel"></param>
        /// <param name="deviceView"></param>
        /// <param name="tabViewModel"></param>
        private void CreateDeviceDictionary(String Serialnumber, LeftMenuDetailViewModel menuviewmodel, DeviceInfoView deviceView, TabHeaderViewModel tabViewModel)
        {
            try
            {               
                // DataContext is set before the dictionary is added. If Add throws for an identity
                // already present, the view still shows the model and the error is only logged.
                DeviceInfoViewModel deviceInfo = new DeviceInfoViewModel(Serialnumber, tabViewModel);
                deviceInfo.LoadDeviceInfo();
                deviceView.DataContext = deviceInfo;
                Dictionary<String, ViewModelBase> deviceDictionary = new Dictionary<String, ViewModelBase>();
                deviceDictionary.Add(menuviewmodel.MenuTitle, deviceInfo);
                this.DevicesViewModel.DictionaryDeviceControl.Add(Serialnumber, deviceDictionary);
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 选项卡视图状态变化出发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabHeaderViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Handles two notifications from a header: IsSelectTab turning true, and CloseTab.
                TabHeaderViewModel tabheadViewmodel = sender as TabHeaderViewModel;
                //选中选项卡
                if (e.PropertyName == "IsSelectTab" && tabheadViewmodel.IsSelectTab)
                {
                    if (this.LoadControl is SettingView)
                    {
                        SettingViewModel settingViewModel = this.GetSettingViewModel(tabheadViewmodel.DeviceIdentity);
                        if (settingViewModel != null)
                        {
                            settingViewModel.SetConfigInfo();
                        }
                    }

                    // Other selected tabs are deselected first, asynchronously on the UI thread.
                    this.CleanOthersTabStyle(tabheadViewmodel);
                    // For a device tab, the library panel is hidden and the device menu shown;
                    // once IsLoadFirstTab is set, the device's items are counted again.
                    if (!tabheadViewmodel.IsiTunesLib && !tabheadViewmodel.IsNoConnect)
                    {
                        if (this.iTunesLibPanel == Visibility.Visible)
                        {
                            this.iTunesLibPanel = Visibility.Hidden;
                        }
                        this.ChangeLeftMenu(tabheadViewmodel.DeviceIdentity);
                        IPod ipod = CIPodManager.getInstence().GetCIPodByKey(tabheadViewmodel.DeviceIdentity);
                        if (ipod != null )
                        {
                            if ( this.IsLoadFirstTab)
                            {
                                this.LoadMuiscDB(ipod, tabheadViewmodel.DeviceIdentity);
                            }
                        }
                    }
                    else if (tabheadViewmodel.IsiTunesLib)
                    {
                        // For the library tab, nothing happens until InitiTunesLibTab has assigned
                        // the library view, which it does only after the model is built. The
                        // commands come from the library's selected menu entry.
                        if (this.iTuneslibViewControl != null && iTuneslibViewControl.DataContext != null)
                        {
                            iTunesLibViewModel ituneVm = iTuneslibViewControl.DataContext as iTunesLibViewModel;
                            IEnumerable<LeftMenuDetailViewModel> leftenumerable = ituneVm.LeftMenuCollection.Where<LeftMenuDetailViewModel>(l => l.IsSelected == true);
                            if (leftenumerable != null && leftenumerable.Count() > 0)
                            {
                                this.Commands = leftenumerable.First().Commands;
                                // After an iTunes transfer (IsToiTunesData), the selected library
                                // list is refreshed. It is flagged as the audiobook list when its
                                // title equals the localized audiobook title.
                                if (this.IsToiTunesData)
                                {
                                    Boolean isAudiobook = false;
                                    String audiobookTilte = LanguageResManager.GetResourceValue("iTunesLibrary_Menu_Audiobook");
                                    IEnumerable<LeftMenuDetailViewModel> itunednumerable = ituneVm.LeftMenuCollection.Where<LeftMenuDetailViewModel>(l => l.IsSelected == true);
                                    if (itunednumerable != null)
                                    {
                                        LeftMenuDetailViewModel itunmenuview = itunednumerable.First();
                                        if (itunmenuview.MenuTitle == audiobookTilte)
                                        {
                                            isAudiobook = true;
                                        }
                                        ituneVm.RefreshiTunesLibInfo(itunmenuview.IdentifyKey, isAudiobook, this.IsToiTunesData);
                                    }
                                }
                                ituneVm.TotalMediaInfo(ituneVm.ITunesLibMediaTracks);
                            }
                            // The library panel replaces the no-connect panel, and the overlay is
                            // cleared at once without animation.
                            this.iTunesLibPanel = Visibility.Visible;
                            this.NoConnectPanelVisibility = Visibility.Hidden;
                            this.OpacityNoConnectBorder.Opacity = 0;
                            this.OpacityNoConnectBorder.Visibility = Visibility.Hidden;
                        }
                    }
                    else if (tabheadViewmodel.IsNoConnect)
                    {
                        // For the placeholder, the totals are blanked, the no-connect panel shown
                        // and the overlay made fully opaque at once.
                        this.TotalTextInfo = "";
                        this.iTunesLibPanel = Visibility.Hidden;
                        this.NoConnectPanelVisibility = Visibility.Visible;
                        if (this.OpacityNoConnectBorder != null)
                        {
                            this.OpacityNoConnectBorder.Opacity = 1;
                            this.OpacityNoConnectBorder.Visibility = Visibility.Visible;
                        }
                    }
                }
                else if (e.PropertyName == "CloseTab")
                {
                    // For a close request, removal uses the tab's current index and the current
                    // tab count.
                    int RemoveTabIndexOf = this.TabButtonControlList.IndexOf(tabheadViewmodel);
                    int TotalCount = this.TabButtonControlList.Count();
                    this.CheckRemoveTabIndexOf(RemoveTabIndexOf, TotalCount,tabheadViewmodel);
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 清除其他表的样式
        /// </summary>
        private void CleanOthersTabStyle(TabHeaderViewModel tabheadViewmodel)
        {
            // Picks the selected tabs whose identity differs from the newly selected one; tabs
            // sharing its identity keep their state. The snapshot is taken now, and the
            // deselection and tab-no background are applied later through BeginInvoke. The handler
            // ignores these deselections because it reacts only to IsSelectTab turning true.
            IEnumerable<TabHeaderViewModel> HeaderVmEnumerable = this.TabButtonControlList.Where<TabHeaderViewModel>(t => t.IsSelectTab == true && t.DeviceIdentity != tabheadViewmodel.DeviceIdentity);
            List<TabHeaderViewModel> tabheaderEnumerable = null;
            if (HeaderVmEnumerable != null && HeaderVmEnumerable.Count() > 0)
            {
                tabheaderEnumerable = HeaderVmEnumerable.ToList();
            }
            if (tabheaderEnumerable != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (TabHeaderViewModel headView in tabheaderEnumerable)
                    {
                        headView.IsSelectTab = false;
                        ImageBrush ImgBrush = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-no.png")));
                        headView.TabControl.tabBorder.Background = ImgBrush;
                    }
                }));
            }
        }

        /// <summary>
        /// 检查选项卡
        /// </summary>
        /// <param name="RemoveTabIndexOf"></param>
        /// <param name="TotalCount"></param>
        /// <param name="tabheadViewmodel"></param>
        public void CheckRemoveTabIndexOf(int RemoveTabIndexOf, int TotalCount,TabHeaderViewModel tabheadViewmodel)
        {
            try
            {
                if (tabheadViewmodel != null)
                {
                    // The identity is read before ValidateRemoveDevices, which may rename the tab
                    // to its twin. The cleanup in the else branch and the wizard check below use
                    // this original key.
                    String tabskey = tabheadViewmodel.DeviceIdentity;
                    // True means the tab goes away: the device and its twin are released and the
                    // tab list is updated. False means the tab is switching to its twin connection
                    // or has no identity.
                    if (ValidateRemoveDevices(tabheadViewmodel))
                    {
                        // Ejects and destroys the device object, drops its cached models and menu,
                        // and unregisters its identity.
                        IPod _ipod_ = CIPodManager.getInstence().GetCIPodByKey(tabheadViewmodel.DeviceIdentity);
                        if (_ipod_ != null)
                        {
                            _ipod_.Eject();
                            CIPodManager.getInstence().DestoryCIPodByKey(tabheadViewmodel.DeviceIdentity);
                        }
                        //移除词典Key,加进线程控制还移除不掉！
                        RemoveDictionaryItem(tabheadViewmodel.DeviceIdentity);
                        ConnDevicesManager.getInstence().RemoveConnDevicesSerialnumber(tabheadViewmodel.DeviceIdentity);

                        // The other connection of the same device goes too, if it is registered:
                        // the Wi-Fi twin for a USB tab, the USB twin for a Wi-Fi tab.
                        if (!tabheadViewmodel.DeviceIdentity.Contains(DeviceBaseInfo.WIFI))
                        {
                            String WifiIdentity = tabheadViewmodel.DeviceIdentity + DeviceBaseInfo.WIFI;
                            Boolean isWifi = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(WifiIdentity);
                            if (isWifi)
                            {
                                _ipod_ = CIPodManager.getInstence().GetCIPodByKey(WifiIdentity);
                                if (_ipod_ != null)
                                {
                                    _ipod_.Eject();
                                    CIPodManager.getInstence().DestoryCIPodByKey(WifiIdentity);
                                }
                                //移除词典Key,加进线程控制还移除不掉！
                                RemoveDictionaryItem(WifiIdentity);
                                ConnDevicesManager.getInstence().RemoveConnDevicesSerialnumber(WifiIdentity);
                            }
                        }
                        else
                        {
                            String UsbIdentify = tabheadViewmodel.DeviceIdentity.Replace(DeviceBaseInfo.WIFI, ""); 
                            Boolean isUsb = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(UsbIdentify);
                            if (isUsb)
                            {
                                _ipod_ = CIPodManager.getInstence().GetCIPodByKey(UsbIdentify);
                                if (_ipod_ != null)
                                {
                                    _ipod_.Eject();
                                    CIPodManager.getInstence().DestoryCIPodByKey(UsbIdentify);
                                }
                                //移除词典Key,加进线程控制还移除不掉！
                                RemoveDictionaryItem(UsbIdentify);
                                ConnDevicesManager.getInstence().RemoveConnDevicesSerialnumber(UsbIdentify);
                            }
                        }

                        // Two tabs, closing the second. If the first is an unselected library tab,
                        // SetNoConnectPage turns the closed tab into the selected placeholder.
                        // Otherwise the last tab becomes a placeholder in place, with the
                        // reconnect prompt, and stays unselected. Either way the header stays in
                        // the list.
                        if (TotalCount == 2 && RemoveTabIndexOf == 1)
                        {
                            if (this.TabButtonControlList[0].IsiTunesLib && !this.TabButtonControlList[0].IsSelectTab)
                            {
                                SetNoConnectPage();
                                
                            }
                            else
                            {
                                //无连接
                                NoConnectViewModel noConnectViewModel = this.NoConnectViewControl.DataContext as NoConnectViewModel;
                                noConnectViewModel.updateConnectPrompt(DeviceConnectType.reconnect);
                                TabHeaderViewModel tab = this.TabButtonControlList[this.TabButtonControlList.Count - 1];
                                tab.IsNoConnect = true;
                                tab.DeviceName = LanguageResManager.GetResourceValue("NoConnect_ConnTips_tabTitle");
                                tab.DeviceImagePath = "/Resources/Image/Common/usb.png";
                                tab.VisibilityCharging = Visibility.Hidden;
                                tab.VisibilityWifi = Visibility.Hidden;
                                tab.DeviceIdentity = "";
                                tab.VisibilityClose = Visibility.Hidden;
                            }
                        }
                        else if (TotalCount == 1 && RemoveTabIndexOf == 0)
                        {
                            // The only tab is turned into the placeholder by SetNoConnectPage.
                            SetNoConnectPage();
                        }
                        else if (TotalCount == 3 && RemoveTabIndexOf == 1)
                        {
                            // Three tabs, closing the middle one, for example [library, A, B]
                            // closing A. A is removed. If the last tab is an enabled device tab,
                            // it is selected. If it is the library or still disabled, the page and
                            // commands are cleared and the special overlay fade runs.
                            TabHeaderViewModel lasttab = TabButtonControlList.Last();
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                if (!lasttab.IsiTunesLib && lasttab.IsTabEnabled)
                                {
                                    TabButtonControlList.Remove(tabheadViewmodel);
                                    SetTabSelect(lasttab);
                                }
                                else
                                {
                                    TabButtonControlList.Remove(tabheadViewmodel);
                                    LoadControl = null;
                                    Commands = null;
                                    SpecialSwicthTab(lasttab);
                                }
                            }));
                        }
                        else
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // In the general case, a selected tab is replaced by its left
                                // neighbour, or by the new first tab when index 0 was closed. An
                                // index out of range falls back to index 0, and a library
                                // neighbour passes the selection to index 1. For example, in
                                // [library, A, B, C] with B selected, closing B selects A; closing
                                // a selected A selects B. An unselected tab is simply removed.
                                if (tabheadViewmodel.IsSelectTab)
                                {
                                    TabButtonControlList.Remove(tabheadViewmodel);
                                    TabHeaderViewModel tabheadtmp = null;
                                    if (RemoveTabIndexOf == 0)
                                    {
                                        tabheadtmp = TabButtonControlList[0];
                                    }
                                    else
                                    {
                                        try
                                        {
                                            tabheadtmp = TabButtonControlList[RemoveTabIndexOf - 1];
                                        }
                                        catch
                                        {
                                            tabheadtmp = TabButtonControlList[0];
                                        }
                                    }
                                    if (tabheadtmp != null && !tabheadtmp.IsiTunesLib)
                                    {
                                        //直接跳到设备页面，无需判断有没有连接
                                        SetTabSelect(tabheadtmp);
                                    }
                                    else if (tabheadtmp.IsiTunesLib)
                                    {
                                        SetTabSelect(TabButtonControlList[1]);
                                    }
                                }
                                else
                                {
                                    TabButtonControlList.Remove(tabheadViewmodel);
                                }
                            }));
                        }
                        // The shared device count drops by one, floored at zero.
                        if (Device.DeviceCount > 0)
                        {
                            Device.DeviceCount -= 1;
                        }
                        GC.Collect();
                    }
                    else
                    {
                        // No removal. A Wi-Fi key whose USB twin is still registered is kept; any
                        // other key is released. For example, when the user accepts switching USB
                        // tab S to Wi-Fi, the tab now reads S plus WIFI but tabskey is still S, so
                        // the USB device object, menu and models are dropped while the tab lives
                        // on. For a Wi-Fi tab switching to USB, the USB twin is registered, so
                        // nothing is released.
                        Boolean IsOk = true;
                        if (tabskey.Contains(DeviceBaseInfo.WIFI))
                        {
                            String UsbIdentify = tabskey.Replace(DeviceBaseInfo.WIFI, "");
                            if (ConnDevicesManager.getInstence().IsCheckExistSerialnumber(UsbIdentify))
                            {
                                IsOk = false;
                            }
                        }
                        else
                        {
                            IsOk = true;
                        }
                        if (IsOk)
                        {
                            IPod _ipod_ = CIPodManager.getInstence().GetCIPodByKey(tabskey);
                            if (_ipod_ != null)
                            {
                                _ipod_.Eject();
                                CIPodManager.getInstence().DestoryCIPodByKey(tabskey);
                            }
                            DevicesViewModel.DictionaryDeviceControl.Remove(tabskey);
                            DevicesViewModel.DictionaryLeftMenu.Remove(tabskey);
                            ConnDevicesManager.getInstence().RemoveConnDevicesSerialnumber(tabskey);
                        }
                    }
                    // If this key was the wizard's source device, the first wizard window owned by
                    // the main window is closed on the UI thread. Otherwise the wizard's target
                    // choices are refreshed.
                    String currStepMangeDeviceIdentity = WinzardStepManager.getInstence().DeviceIdentity;
                    if ( tabskey == currStepMangeDeviceIdentity )
                    {
                        if (MainViewManager.getInstence().MainWindowObject != null)
                        {
                            WindowCollection windowCollection = MainViewManager.getInstence().MainWindowObject.OwnedWindows;
                            foreach (var win in windowCollection)
                            {
                                if (win is WizardWindow)
                                {
                                    WizardWindow wizardwindow = win as WizardWindow;
                                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        wizardwindow.Close();
                                    }));
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.SynchronizingWizardWindow();
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 移除词典Key
        /// </summary>
        /// <param name="DeviceIdentity"></param>
        private void RemoveDictionaryItem(String DeviceIdentity)
        {
            // Removes the identity's cached page models and menu. Dictionary.Remove returns false
            // for a missing key rather than throwing.
            if (this.DevicesViewModel.DictionaryDeviceControl != null)
            {
                this.DevicesViewModel.DictionaryDeviceControl.Remove(DeviceIdentity);
            }
            if (this.DevicesViewModel.DictionaryLeftMenu != null)
            {
                this.DevicesViewModel.DictionaryLeftMenu.Remove(DeviceIdentity);
            }
        }
 
        /// <summary>
        /// 断开无连接过程
        /// </summary>
        /// <param name="tabheader"></param>
        private void SpecialSwicthTab(TabHeaderViewModel tabheader)
        {
            // Fades the overlay in on the UI thread over 1.2 s with the navigation row collapsed,
            // under the storyboard name "special" and the registered target "Specialopacity". A
            // running "opacity" storyboard from NoConnectOpacityAnimation is stopped and
            // unregistered first, mirroring that method's check.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                //无连接时断开连接
                if (this.OpacityNoConnectBorder != null)
                {
                    // The header is kept in SpecialTabheader for the completion handler.
                    SpecialTabheader = tabheader;
                    OpacityNoConnectBorder.Visibility = Visibility.Visible;
                    OpacityNoConnectBorder.RegisterName("Specialopacity", OpacityNoConnectBorder);
                    DoubleAnimation opacityAnimatin = null;
                    NavRowPanel.Height = new GridLength(0);
                    opacityAnimatin = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1.2)));                    
                    if (storyboard != null && storyboard.Name == "opacity")
                    {
                        storyboard.Stop(OpacityNoConnectBorder);
                        OpacityNoConnectBorder.UnregisterName("opacitynoconnect");
                    }
                    Storyboard.SetTargetName(opacityAnimatin, "Specialopacity");
                    Storyboard.SetTargetProperty(opacityAnimatin, new PropertyPath(Border.OpacityProperty));

                    this.storyboard = new Storyboard();
                    storyboard.Name = "special";
                    this.storyboard.Children.Add(opacityAnimatin);
                    storyboard.Completed += new EventHandler(Specialopacity_Completed);
                    this.storyboard.Begin(OpacityNoConnectBorder, true);
                }
            }));
        }

        private TabHeaderViewModel SpecialTabheader;

        private void Specialopacity_Completed(object sender, EventArgs e)
        {
            TabHeaderViewModel tabheader = SpecialTabheader;
        }


        /// <summary>
        /// 重置为没有连接页面
        /// </summary>
        private void SetNoConnectPage()
        {
            // Shows the reconnect prompt and turns the last tab into the placeholder: the "no
            // connection" title, the USB icon, an empty identity, and no close, charging or Wi-Fi
            // icon.
            NoConnectViewModel noConnectViewModel = this.NoConnectViewControl.DataContext as NoConnectViewModel;
            noConnectViewModel.updateConnectPrompt(DeviceConnectType.reconnect);
            TabHeaderViewModel tab = this.TabButtonControlList[TabButtonControlList.Count - 1];
            tab.IsNoConnect = true;
            tab.DeviceName = LanguageResManager.GetResourceValue("NoConnect_ConnTips_tabTitle");
            tab.DeviceImagePath = "/Resources/Image/Common/usb.png";
            tab.VisibilityCharging = Visibility.Hidden;
            tab.VisibilityWifi = Visibility.Hidden;
            tab.DeviceIdentity = "";
            tab.VisibilityClose = Visibility.Hidden;

            // Selecting the placeholder runs the header's placeholder branch. ChangeLeftMenu does
            // nothing for the empty identity.
            SetTabSelect(tab);
            NoConnectOpacityAnimation(true);
            // Clears whichever menu collection is bound. LogoutValues then resets the first-load
            // state, so the next device goes through the first-load path again.
            this.LeftMenuDetailViewList.Clear();
            LogoutValues();
        }

        /// <summary>
        /// 验证当前卸载的连接是否是当前连接的USB与WIfi连接的WIFI
        /// </summary>
        private Boolean ValidateRemoveDevices(TabHeaderViewModel tabheadViewmodel)
        {          
            // Returns true when the tab should simply close, and false when it is switching to its
            // twin connection or has no identity. The user is asked only when the twin is
            // registered and the device settings allow switching in that direction.
            Boolean IsConnect = false;
            if (tabheadViewmodel != null && !String.IsNullOrEmpty(tabheadViewmodel.DeviceIdentity))
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(tabheadViewmodel.DeviceIdentity);
                WifiConfigPlist wifiConfiger = new WifiConfigPlist(ipod);
                if (!tabheadViewmodel.DeviceIdentity.Contains(DeviceBaseInfo.WIFI))
                {
                    // For a USB tab, WifiIdentity holds the Wi‑Fi identity: the serial plus WIFI.
                    String WifiIdentity = tabheadViewmodel.DeviceIdentity + DeviceBaseInfo.WIFI;
                    Boolean isWifi = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(WifiIdentity);
                    if (isWifi)
                    {
                        // A USB tab with a connected Wi-Fi twin: confirming moves the tab to the
                        // Wi-Fi identity instead of closing it.
                        if (wifiConfiger.EnableSwitchUSBToWifi)
                        {
                            #region USB传输到Wifi,跳出提示
                            MessageView messagediag = new MessageView();
                            String msg = LanguageResManager.GetResourceValue("MSG_Connection_Confirm_Switch_To_Wifi");
                            MessageViewModel msgVM = new MessageViewModel(msg,ButtonType.OkCancel);
                            messagediag.DataContext = msgVM;
                            messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                            messagediag.ShowDialog();
                            
                            // On confirmation, the tab shows the Wi-Fi icon and the "switching"
                            // name, hides its close and charging icons, is disabled and is marked
                            // IsSwitch. If it is on screen and the overlay is hidden, the overlay
                            // fades in and the Wi-Fi identity's menu is shown.
                            if (msgVM.DiaResult.Value)
                            {
                                tabheadViewmodel.DeviceIdentity = WifiIdentity;
                                tabheadViewmodel.VisibilityWifi = Visibility.Visible;
                                String name = tabheadViewmodel.DeviceName;
                                tabheadViewmodel.DeviceName = string.Format(LanguageResManager.GetResourceValue("Switching_Tips"), name);
                                tabheadViewmodel.VisibilityCharging = Visibility.Hidden;
                                tabheadViewmodel.VisibilityClose = Visibility.Hidden;
                                tabheadViewmodel.IsSwitch = true;
                                tabheadViewmodel.IsTabEnabled = false;
                                this.SetNoConnectMessage(DeviceConnectType.usbSwitchWifi);
                                if (tabheadViewmodel.IsSelectTab && this.OpacityNoConnectBorder.Visibility == Visibility.Hidden)
                                {
                                    this.NoConnectOpacityAnimation(true);
                                    this.ChangeLeftMenu(WifiIdentity);
                                }

                                //验证删除的WIFI设备 
                                this.validatetabheadvm = tabheadViewmodel;
                                // A one-shot two-second timer then re-enables the tab through
                                // CloseTimer. A new DispatcherTimer belongs to the calling
                                // thread's dispatcher. validatetabheadvm holds a single header, so
                                // if a second switch starts within two seconds, both ticks act on
                                // the newer tab.
                                DispatcherTimer timer = new DispatcherTimer();
                                timer.Tick += new EventHandler(OnUsbSwicthWifiTick);
                                timer.Interval = TimeSpan.FromSeconds(2); // 指定一个小的时间步长 
                                timer.Start();
                            }
                            else
                            {
                                // The user declined, so the tab closes normally.
                                IsConnect  = true;
                            }
                            #endregion
                        }
                        else
                        {
                            IsConnect = true;
                        }
                    }
                    else
                    {
                        IsConnect = true;
                    }
                }
                else
                {
                    String UsbIdentify = tabheadViewmodel.DeviceIdentity.Replace(DeviceBaseInfo.WIFI, ""); 
                    Boolean isUsb = ConnDevicesManager.getInstence().IsCheckExistSerialnumber(UsbIdentify);
                    if (isUsb)
                    {
                        // A Wi-Fi tab with a connected USB twin is the mirror case and moves the
                        // tab to the USB serial. Here the menu switches to the USB identity
                        // whether or not the tab is on screen.
                        if (wifiConfiger.EnableSwitchWifiToUSB)
                        {
                            #region Wifi传输到USB,跳出提示
                            MessageView messagediag = new MessageView();
                            String msg = LanguageResManager.GetResourceValue("MSG_Connection_Confirm_Switch_To_USB");
                            MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.OkCancel);
                            messagediag.DataContext = msgVM;
                            messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                            messagediag.ShowDialog();
                            
                            if (msgVM.DiaResult.Value)
                            {
                                tabheadViewmodel.DeviceIdentity = UsbIdentify;
                                tabheadViewmodel.VisibilityWifi = Visibility.Hidden;
                                String name = tabheadViewmodel.DeviceName;
                                tabheadViewmodel.DeviceName = string.Format(LanguageResManager.GetResourceValue("Switching_Tips"), name);
                                tabheadViewmodel.VisibilityCharging = Visibility.Visible;
                                tabheadViewmodel.VisibilityClose = Visibility.Hidden;
                                tabheadViewmodel.IsSwitch = true;
                                tabheadViewmodel.IsTabEnabled = false;
                                this.SetNoConnectMessage(DeviceConnectType.wifiSwitchUsb);
                                if (tabheadViewmodel.IsSelectTab && this.OpacityNoConnectBorder.Visibility == Visibility.Hidden)
                                {
                                    this.NoConnectOpacityAnimation(true);
                                }
                                //切换设备首页显示
                                this.ChangeLeftMenu(UsbIdentify);
                                //验证删除的WIFI设备

                                this.validatetabheadvm = tabheadViewmodel;
                                DispatcherTimer timer = new DispatcherTimer();
                                timer.Tick += new EventHandler(OnWifiSwicthUsbTick);
                                timer.Interval = TimeSpan.FromSeconds(2); // 指定一个小的时间步长 
                                timer.Start();
                                 
                            }
                            else
                            {
                                // The user declined, so the tab closes normally.
                                IsConnect = true;
                            }
                            #endregion
                        }
                        else
                        {
                            IsConnect = true;
                        }
                    }
                    else
                    {
                        IsConnect = true;
                    }
                }
            }               
            return IsConnect;
        }

        /// <summary>
        /// Both switch directions end the same way, through CloseTimer.
        /// </summary>
        private void OnUsbSwicthWifiTick(object sender, EventArgs e)
        {
            CloseTimer(sender);
        }
        private void OnWifiSwicthUsbTick(object sender, EventArgs e)
        {
            CloseTimer(sender);
        }

        /// <summary>
        /// Stops the one-shot timer. If a device object exists for the tab's new identity, the tab
        /// gets back its close button, device name and enabled state, and the overlay fades out
        /// when the tab is on screen. With no device object yet, the tab stays disabled until
        /// UpdateTabInfoLoadData finishes the switch.
        /// </summary>
        private void CloseTimer(object sender)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            timer.Stop();
            if (this.validatetabheadvm != null)
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(validatetabheadvm.DeviceIdentity);
                if (ipod != null)
                {
                    validatetabheadvm.VisibilityClose = Visibility.Visible;
                    validatetabheadvm.DeviceName = ipod.DeviceInfo.DeviceName;
                    validatetabheadvm.IsTabEnabled = true;
                    if (validatetabheadvm.IsSelectTab)
                    {
                        this.NoConnectOpacityAnimation(false);
                    }
                }
            }
        }

        /// <summary>
        /// 关闭所有打开的Window窗体
        /// </summary>
        private void CloseAllOpenWindow()
        {
            // Closes every window owned by the main window. MainWindowObject is read without a
            // null check, so it has to be set.
            MainViewManager mainViewManager = MainViewManager.getInstence();
            WindowCollection windowCollection = mainViewManager.MainWindowObject.OwnedWindows;
            if (windowCollection != null && windowCollection.Count > 0)
            {
                Window window =null;
                foreach (var win in windowCollection)
                {
                    window = win as Window;
                    if (window != null)
                    {
                        window.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 退出消除各种变量值
        /// </summary>
        private void LogoutValues()
        {
            // Clears the page and totals and resets the one-time flags so the next device behaves
            // like the first: isTips and firstIdentify for UpdateTabInfoLoadData, and isChangePage
            // for ChangeToDevicePage. IsCloseLastTab is raised and IsLoadFirstTab dropped.
            this.LoadControl = null;
            this.IsCloseLastTab = true;
            this.IsLoadFirstTab = false;
            this.TotalTextInfo = "";           
            this.firstIdentify = "";
            this.isTips = false;
            this.isChangePage = false;
        }


        /// <summary>
        /// 选中设备TAB
        /// </summary>
        /// <param name="TabHeadViewModel"></param>
        private void SetTabSelect(TabHeaderViewModel TabHeadViewModel)
        {
            // The selection is set on the calling thread, so the header's change handler runs
            // there. Only the background change goes through the UI dispatcher, and the menu
            // switch follows.
            TabHeadViewModel.IsSelectTab = true;
            ImageBrush ImgBrush = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-sel.png")));
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                TabHeadViewModel.TabControl.tabBorder.Background = ImgBrush;
            }));
            this.ChangeLeftMenu(TabHeadViewModel.DeviceIdentity);
        }

        /// <summary>
        /// 选项卡选中状态切换 
        /// </summary>
        /// <param name="DeviceIdentity">选中状态的Device的Key值</param>
        private void ChangeLeftMenu(String DeviceIdentity)
        {
            // Switches the left menu and page to a device. With no device model or an empty menu
            // map nothing happens, not even menu building, so the first menu has to come from
            // CreateSoftWareMainMenu elsewhere.
            if (!String.IsNullOrEmpty(DeviceIdentity) && this.DevicesViewModel != null && this.DevicesViewModel.DictionaryLeftMenu !=null &&this.DevicesViewModel.DictionaryLeftMenu.Count>0)
            {
                if (this.DevicesViewModel.DictionaryLeftMenu.ContainsKey(DeviceIdentity))
                {
                    // The menu is known, so the rest runs synchronously on the UI thread.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                    ObservableCollection<LeftMenuDetailViewModel> observableCollection = null;
                    try
                    {
                        // The lookup trims the identity. A key that fails after trimming yields
                        // null, and nothing further happens.
                        observableCollection = this.DevicesViewModel.DictionaryLeftMenu[DeviceIdentity.Trim()];
                    }
                    catch
                    {
                        observableCollection = null;
                    }
                    if (observableCollection != null)
                    {
                        // The stored collection instance is bound, so its selection state carries
                        // over from the last visit.
                        this.LeftMenuDetailViewList = observableCollection;
                        IEnumerable<LeftMenuDetailViewModel> leftDetailEnu = observableCollection.Where( m => m.IsSelected == true);

                        LeftMenuDetailViewModel leftmodel = null;
                        if (leftDetailEnu != null && leftDetailEnu.Count() > 0)
                        {
                            leftmodel = leftDetailEnu.First();
                        }                                

                        // The commands and drop target come from the selected item; with no
                        // selection they stay as they were.
                        if (leftmodel != null)
                        {
                            this.Commands = leftmodel.Commands;
                            this.DropCommand = leftmodel.DropCommand;
                            #region 按菜单名称切换Summary界面(列表头导航栏)
                            if (leftmodel.MenuResKey != LeftTreeNodesEnum.Category_Summary)
                            {
                                // Voice memos, iBooks and Playlist hide the navigation row. The
                                // other non-Summary pages show it at 34 pixels.
                                if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_VoiceMemos || leftmodel.MenuResKey == LeftTreeNodesEnum.Category_iBooks || leftmodel.MenuResKey == LeftTreeNodesEnum.Category_Playlist)
                                {
                                    NavRowPanel.Height = new GridLength(0);
                                }
                                else
                                {
                                    NavRowPanel.Height = new GridLength(RowHeight);
                                }
                                // Only a page whose model is already cached is rebuilt; otherwise
                                // LoadControl is left alone.
                                if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(DeviceIdentity))
                                {
                                    Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[DeviceIdentity];
                                    if (deviceDictionary.ContainsKey(leftmodel.MenuTitle))
                                    {
                                        // Each page kind is rebuilt as a new view over its cached
                                        // model; the model's selection is cleared and the totals
                                        // are recomputed.
                                        if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_VoiceMemos)
                                        {
                                            VoiceMemosView Voice = new VoiceMemosView();
                                            VoiceMemosViewModel voiceMemosViewModel = deviceDictionary[leftmodel.MenuTitle] as VoiceMemosViewModel;
                                            voiceMemosViewModel.ClearSelectVoiceMemos();//清空选择记录

                                            Voice.DataContext = voiceMemosViewModel ;
                                            this.LoadControl = Voice;



                                            if (voiceMemosViewModel.VoiceMemosDetailCollection != null && voiceMemosViewModel.VoiceMemosDetailCollection.Count > 0)
                                            {
                                                Int32 files = voiceMemosViewModel.VoiceMemosDetailCollection.Count;
                                                long size = voiceMemosViewModel.VoiceMemosDetailCollection.Sum(v => v.Size);
                                                long times = (long)voiceMemosViewModel.VoiceMemosDetailCollection.Sum(v => v.Time);
                                                this.TotalMediaInfo(files, times, size);
                                            }
                                            else
                                            {
                                                this.TotalMediaInfo(0, 0, 0);
                                            }
                                        }
                                        else if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_Applications)
                                        {
                                            ApplicationView appView = new ApplicationView();
                                            ApplicationViewModel appModel = deviceDictionary[leftmodel.MenuTitle] as ApplicationViewModel;
                                            appModel.ClearAppListSelect();
                                            appView.DataContext = appModel;
                                            this.LoadControl = appView;

                                            if (appModel.ApplicationCollection != null && appModel.ApplicationCollection.Count > 0)
                                            {
                                                Int32 files = appModel.ApplicationCollection.Count;
                                                long size = appModel.GetAllAppSize(false);
                                                // Apps have no play time, so the time is 0 and the
                                                // size comes from GetAllAppSize(false).
                                                this.TotalMediaInfo(files, 0, size);
                                            }
                                            else
                                            {
                                                this.TotalMediaInfo(0, 0, 0);
                                            }
                                        }
                                        else if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_Playlist)
                                        {
                                            PlayListView playlistView = new PlayListView();
                                            PlayListViewModel playlistModel = deviceDictionary[leftmodel.MenuTitle] as PlayListViewModel;
                                            playlistModel.ClearSelectPlayList();//清空选中状态
                                            playlistModel.RefreshMasterplayListvm();                                            
                                            playlistView.DataContext = playlistModel;
                                            this.LoadControl = playlistView;
                                            if (playlistModel.PlaylistMediaTracks != null && playlistModel.PlaylistMediaTracks.Count() > 0)
                                            {
                                                Int32 files = playlistModel.PlaylistMediaTracks.Count;
                                                long times = playlistModel.PlaylistMediaTracks.Sum(m => m.TimeSeconds);
                                                long size = playlistModel.PlaylistMediaTracks.Sum(m => m.FileSize.ByteCount);
                                                // Playlist totals pass 0 for the time and use one
                                                // decimal place for the size.
                                                this.TotalMediaInfo(files, 0, size,1);
                                            }
                                            else
                                            {
                                                this.TotalMediaInfo(0, 0, 0);
                                            }
                                        }
                                        else if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_Photos)
                                        {
                                            PhotosView photoView = new PhotosView();
                                            PhotosViewModel photoModel = deviceDictionary[leftmodel.MenuTitle] as PhotosViewModel;
                                            if (photoModel != null)
                                            {
                                                photoModel.ClearSelectItems();
                                                photoModel.TotalCollection();
                                                photoView.DataContext = photoModel;
                                                this.LoadControl = photoView;
                                            }
                                        }
                                        else
                                        {
                                            MediaListViewModel mediaListViewModel = null;
                                            if (leftmodel.MenuResKey == LeftTreeNodesEnum.Category_iBooks)
                                            {
                                                iBooksView booksView = new iBooksView();
                                                mediaListViewModel = deviceDictionary[leftmodel.MenuTitle] as MediaListViewModel;     
                                                if (mediaListViewModel != null)
                                                {
                                                    mediaListViewModel.CleanSelectItems();//清空选择记录
                                                    booksView.DataContext = mediaListViewModel;
                                                    this.LoadControl = booksView;
                                                }                                          
                                            }
                                            else
                                            {
                                                MediaListView mediaView = new MediaListView();
                                                if (mediaView != null)
                                                {
                                                    mediaListViewModel = deviceDictionary[leftmodel.MenuTitle] as MediaListViewModel;
                                                    if (mediaListViewModel != null)
                                                    {
                                                        mediaListViewModel.CleanSelectItems();//清空选择记录
                                                        mediaView.DataContext = mediaListViewModel;
                                                        this.LoadControl = mediaView;
                                                    }
                                                }
                                            }
                                            
                                            // Media lists here use one decimal place, where
                                            // OnLeftMenuDetailPropertyChanged uses two.
                                            if (mediaListViewModel.AllSelectTracks != null && mediaListViewModel.AllSelectTracks.Count > 0)
                                            {
                                                Int32 files = mediaListViewModel.AllSelectTracks.Count;
                                                long times = mediaListViewModel.AllSelectTracks.Sum(m => m.TimeSeconds);
                                                long sizes = mediaListViewModel.AllSelectTracks.Sum(m => m.FileSize.ByteCount);
                                                this.TotalMediaInfo(files, times, sizes,1);
                                            }
                                            else
                                            {
                                                this.TotalMediaInfo(0, 0,0);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For Summary, the totals are blanked and the navigation row
                                // hidden; the page itself is loaded below.
                                this.TotalTextInfo = "";
                                if (this.NavRowPanel != null)
                                {
                                    this.NavRowPanel.Height = new GridLength(0);
                                }
                            }
                            #endregion
                        }
 
                        // If Summary is the selected entry, LoadDeviceInfoControl shows the device
                        // home page, creating and caching its model if needed.
                        IEnumerable<LeftMenuDetailViewModel> leftMenuView = observableCollection.Where(m => m.IsSelected == true);
                        if (leftMenuView != null && leftMenuView.Count() > 0)
                        {
                            LeftMenuDetailViewModel leftMenu = leftMenuView.First();
                            switch (leftMenu.MenuResKey)
                            {
                                case LeftTreeNodesEnum.Category_Summary:
                                    this.LoadDeviceInfoControl(DeviceIdentity, leftMenu);
                                    break;
                            }
                            return;
                        }
                    }
                    }));
                    // The menu existed, so the missing-menu path below is skipped.
                    return;
                }
                try
                {
                    //左侧菜单还未创建，先创建再切换
                    this.CreateSoftWareMainMenu(DeviceIdentity, false);
                    // No menu yet: it has just been built. If the device still exists and its menu
                    // was stored, this method runs again to show it; a menu that failed to build
                    // is not retried. If the device object has gone, its tab is removed.
                    IPod ipod = CIPodManager.getInstence().GetCIPodByKey(DeviceIdentity);
                    if (ipod != null)
                    {
                        if (this.DevicesViewModel.DictionaryLeftMenu.ContainsKey(DeviceIdentity))
                        {
                            this.ChangeLeftMenu(DeviceIdentity);
                        }
                    }
                    else
                    {
                        this.DeleteTabByKey(DeviceIdentity);
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
            }
        }

        /// <summary>
        /// 加载媒体列表使用时间和文件数统计
        /// </summary>
        /// <param name="ipod"></param>
        /// <param name="identify"></param>
        private void LoadMuiscDB(IPod ipod, String identify)
        {
            // Counting runs on its own thread because it first waits for the music database. A
            // library error shows a message on the UI thread, and counting still goes ahead.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                if (ipod != null)
                {
                    try
                    {
                        ipod.WaitForMusicDBReady();
                    }
                    catch (BaseImobieTransLibException ex)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            MessageView messagediag = new MessageView();
                            String msg = string.Format(LanguageResManager.GetResourceValue(ex.MessageId), ex.MsgParas);
                            MessageViewModel msgVM = new MessageViewModel(msg, ButtonType.Ok);
                            messagediag.DataContext = msgVM;
                            messagediag.Owner = MainViewManager.getInstence().MainWindowObject;
                            messagediag.ShowDialog();  
                        }));                  
                    }
                    this.CalculateFileCount(ipod, identify);
                }
            }));

            thread.Start();
        }

        /// <summary>
        /// 背景线程备份
        /// </summary>
        private void BackupDeviceDB(IPod ipod)
        {
            // Runs BackupDBFile for the device on a separate thread, without waiting for the music
            // database; the caller does not wait either.
            Thread thread = new Thread(new ThreadStart(() =>
            {
                //备份对象
                DBFileBackUp backup = DBFileBackUp.getInstence();
                backup.BackupDBFile(ipod);                          

            }));
            thread.Start();
        } 

        /// <summary>
        /// 计算菜单项的文件数
        /// </summary>
        /// <param name="ipod">ipod对象</param>
        /// <param name="identify"></param>
        private void CalculateFileCount(IPod ipod, String identify)
        {
            // Runs on the counting thread started by LoadMuiscDB and fills each menu badge. An
            // error is logged and leaves the remaining badges unchanged.
            try
            {
                if (this.DevicesViewModel.DictionaryLeftMenu != null)
                {
                    if (this.DevicesViewModel.DictionaryLeftMenu.ContainsKey(identify))
                    {
                        ObservableCollection<LeftMenuDetailViewModel> observableCollection = this.DevicesViewModel.DictionaryLeftMenu[identify];
                        if (observableCollection != null && observableCollection.Count > 0)
                        {
                            foreach (LeftMenuDetailViewModel key in observableCollection)
                            {
                                //Summary没有计算 
                                if (key.IsCalculateFileCount)
                                {
                                    // Each countable entry starts at 0, and a count of zero hides
                                    // the badge.
                                    int detailCount = 0;
                                    // Voice memos, apps and photos are counted from their page
                                    // models, which are created and cached when missing, but only
                                    // when the device already has a model dictionary; without one
                                    // the count stays 0.
                                    if (key.MenuResKey == LeftTreeNodesEnum.Category_VoiceMemos)
                                    {
                                        VoiceMemosViewModel voiceMemosViewModel = null;
                                        if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(identify))
                                        {
                                            Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[identify];
                                            if (deviceDictionary != null)
                                            {
                                                if (deviceDictionary.ContainsKey(key.MenuTitle))
                                                {
                                                    voiceMemosViewModel = deviceDictionary[key.MenuTitle] as VoiceMemosViewModel;
                                                }
                                                else
                                                {
                                                    voiceMemosViewModel = new VoiceMemosViewModel(identify);
                                                    if (!deviceDictionary.ContainsKey(key.MenuTitle))
                                                    {
                                                        deviceDictionary.Add(key.MenuTitle, voiceMemosViewModel);
                                                    }
                                                }
                                                detailCount = voiceMemosViewModel.VoiceMemosDetailCollection != null ? voiceMemosViewModel.VoiceMemosDetailCollection.Count() : 0;
                                            }
                                        }                                        
                                    }
                                    else if (key.MenuResKey == LeftTreeNodesEnum.Category_Applications)
                                    {
                                        ApplicationViewModel appViewModel = null;
                                        if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(identify))
                                        {
                                            Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[identify];
                                            if (deviceDictionary != null)
                                            {
                                                if (deviceDictionary.ContainsKey(key.MenuTitle))
                                                {
                                                    appViewModel = deviceDictionary[key.MenuTitle] as ApplicationViewModel;
                                                }
                                                else
                                                {
                                                    appViewModel = new ApplicationViewModel(identify);
                                                    if (!deviceDictionary.ContainsKey(key.MenuTitle))
                                                    {
                                                        deviceDictionary.Add(key.MenuTitle, appViewModel);
                                                    }
                                                }
                                                detailCount = appViewModel.ApplicationCollection.Count<ApplicationDetailViewModel>();
                                            }
                                        }                                        
                                    }
                                    else if (key.MenuResKey == LeftTreeNodesEnum.Category_Playlist)
                                    {                                    
                                        if (ipod.Playlists != null)
                                        {
                                            DataBoundList<Playlist> playlist = ipod.Playlists.BindingList;
                                            if (playlist != null && playlist.Count > 0)
                                            {
                                                // Only user playlists count: podcast, audiobook,
                                                // iTunes U and voice memo playlists are left out.
                                                // For example, five playlists of which one is a
                                                // podcast list and one a voice memo list give 3.
                                                List<Playlist> _playlist = playlist.FindAll(p => (p.IsPodcastPlaylist ==false&& p.IsAudiobookPlaylist==false && p.IsiTunesUPlaylist==false &&p.IsVoiceMemoPlaylist==false)).ToList();
                                                if(_playlist != null && _playlist.Count >0 )
                                                {
                                                    detailCount = _playlist.Count;
                                                }
                                                else
                                                {
                                                    detailCount = 0;
                                                }
                                            }
                                        }               
                                    }
                                    else if (key.MenuResKey == LeftTreeNodesEnum.Category_Photos)
                                    {
                                        //计算时计算照片集标签
                                        PhotosViewModel photoModel = null;
                                        if (this.DevicesViewModel.DictionaryDeviceControl.ContainsKey(identify))
                                        {
                                            Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[identify];
                                            if (deviceDictionary != null)
                                            {
                                                if (deviceDictionary.ContainsKey(key.MenuTitle))
                                                {

                                                    photoModel = deviceDictionary[key.MenuTitle] as PhotosViewModel;
                                                    photoModel.ClearSelectItems();
                                                }
                                                else
                                                {
                                                    // A photo model created here passes false as its
                                                    // second argument; the photo page passes true.
                                                    photoModel = new PhotosViewModel(identify, false);
                                                    if (!deviceDictionary.ContainsKey(key.MenuTitle))                               
                                                    {
                                                        deviceDictionary.Add(key.MenuTitle, photoModel);                               
                                                    }
                                                }
                                                detailCount = photoModel.PhotoCollection.Count<PhotosDetailViewModel>();
                                            }
                                        }                                        
                                    }
                                    else if (key.MenuResKey != LeftTreeNodesEnum.Category_Summary)
                                    {
                                        if (ipod.Tracks != null)
                                        {
                                            DataBoundList<Track> trackList = ipod.Tracks.BindingList;
                                            if (trackList != null && trackList.Count > 0)
                                            {
                                                // The other media entries count tracks by media
                                                // type.
                                                detailCount = this.QueryMediaTypeTrack(trackList, key);
                                            }
                                        }
                                    }

                                    if (detailCount == 0)
                                    {
                                        key.VisibilityContentCount = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        key.VisibilityContentCount = Visibility.Visible;
                                        key.ContentCount = detailCount.ToString();
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 检查是否存在BooksTab
        /// </summary>
        /// <param name="AppViewModel"></param>
        /// <returns></returns>
        private static Boolean CheckIsExistiBooks(ApplicationViewModel AppViewModel)
        {
            // Returns true when any installed app name contains "ibooks" in any letter case. A
            // null or empty app list gives false.
            if (AppViewModel.ApplicationCollection != null && AppViewModel.ApplicationCollection.Count > 0)
            {
                IEnumerable<ApplicationDetailViewModel> appEnumerable = AppViewModel.ApplicationCollection.Where(m => m.AppName.ToLower().Contains("ibooks"));
                if (appEnumerable != null && appEnumerable.Count() > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }


        /// <summary>
        /// 根据数据类型判断文件数
        /// </summary>
        /// <param name="trackList"></param>
        /// <param name="menuitem"></param>
        private Int32 QueryMediaTypeTrack(DataBoundList<Track> trackList, LeftMenuDetailViewModel menuitem)
        {
            // Maps a menu entry to track media types. Music counts Audio and AudioVideo tracks not
            // flagged as video; Podcasts count audio and video podcasts; iTunes U counts three
            // types; iBooks counts ePub and PDF. An entry with no mapping returns 0.
            IEnumerable<Track> trackEnumable = null;
            LeftTreeNodesEnum nodenum = menuitem.MenuResKey;
            switch (nodenum)
            {
                case LeftTreeNodesEnum.Category_Music:
                    trackEnumable = trackList.Where(me => me.MediaType != MediaType.ePub &&
                        me.MediaType != MediaType.Pdf && me.IsVideo == false &&
                        (me.MediaType == MediaType.AudioVideo || me.MediaType == MediaType.Audio));
                    break;
                case LeftTreeNodesEnum.Category_Movies:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.Movie);
                    break;
                case LeftTreeNodesEnum.Category_TVShow:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.TVShow || me.MediaType == MediaType.TVShowAlt);
                    break;
                case LeftTreeNodesEnum.Category_MusicVideo:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.MusicVideo);
                    break;
                case LeftTreeNodesEnum.Category_PodCasts:
                    //Podcast两种类型都显示
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.Podcast ||me.MediaType == MediaType.VideoPodcast);
                    break;
                case LeftTreeNodesEnum.Category_iTunesU:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.iTunesU || me.MediaType == MediaType.iTunesUAlt ||me.MediaType == MediaType.iTunesUVideo);
                    break;
                case LeftTreeNodesEnum.Category_iBooks:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.ePub||me.MediaType ==MediaType.Pdf);
                    break;
                case LeftTreeNodesEnum.Category_Audiobook:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.Audiobook);
                    break;
                case LeftTreeNodesEnum.Category_Ringtone:
                    trackEnumable = trackList.Where(me => me.MediaType == MediaType.Ringtone);
                    break;
            }
            if (trackEnumable == null)
            {
                return 0; 
            }
            return trackEnumable.Count();
        }

        /// <summary>
        /// 布局转换
        /// </summary>
        /// <param name="viewlayout">布局类型</param>
        private void SwitchoverList(ViewLayout viewlayout)
        {
            try
            {
                // Uses the selected tab's identity. With no selected tab, First throws and the
                // catch logs it.
                TabHeaderViewModel tabhead = TabButtonControlList.Where(t => t.IsSelectTab == true).First();
                String deviceIdentiy = tabhead.DeviceIdentity;
                MediaListViewModel listViewModel = null;
                // When the device has a menu, the selected menu's cached model is taken as a
                // MediaListViewModel. Other page kinds give null, and the list is shown without
                // data.
                if (this.DevicesViewModel.DictionaryLeftMenu.ContainsKey(deviceIdentiy))
                {
                    Dictionary<String, ViewModelBase> deviceDictionary = this.DevicesViewModel.DictionaryDeviceControl[deviceIdentiy];
                    LeftMenuDetailViewModel LeftMenuDetail = this.DevicesViewModel.DictionaryLeftMenu[deviceIdentiy].Where(m => m.IsSelected == true).First();
                    if (deviceDictionary != null && deviceDictionary.ContainsKey(LeftMenuDetail.MenuTitle))
                    {
                        listViewModel = deviceDictionary[LeftMenuDetail.MenuTitle] as MediaListViewModel;
                    }
                }
                // Matches on the enum member's name, so the case labels must stay equal to those
                // names.
                switch (viewlayout.ToString())
                {
                    case "Routine": //常規

                        MediaListView mediaListView = new MediaListView();
                        mediaListView.DataContext = listViewModel;
                        this.LoadControl = mediaListView;
                        this.CurrViewlayout = ViewLayout.Routine;
                        if (listViewModel != null)
                        {
                            // Going back to routine clears the filter, and the totals cover
                            // AllSelectTracks.
                            listViewModel.ClearFilterListInfo();
                            Int32 files = listViewModel.AllSelectTracks.Count();
                            long times = listViewModel.AllSelectTracks.Sum(m => m.TimeSeconds);
                            long sizes = listViewModel.AllSelectTracks.Sum(m => m.FileSize.ByteCount);
                            this.TotalMediaInfo(files, times, sizes);
                        }
                        break;
                    case "Filter":   //筛选
                        FilterMediaView filterMediaView = new FilterMediaView();
                        if (listViewModel != null)
                        {
                            // The filtered track set is built before the view binds, and the
                            // totals cover it.
                            listViewModel.LoadFilterMeadiaTrachs();
                        }
                        filterMediaView.DataContext = listViewModel;
                        this.LoadControl = filterMediaView;
                        this.CurrViewlayout = ViewLayout.Filter;
                        if (listViewModel != null)
                        {
                            Int32 files = listViewModel.FilterMediaTracks.Count();
                            long times = listViewModel.FilterMediaTracks.Sum(m => m.TimeSeconds);
                            long sizes = listViewModel.FilterMediaTracks.Sum(m => m.FileSize.ByteCount);
                            this.TotalMediaInfo(files, times, sizes);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        #region 左侧布局内部命令调用

        /// <summary>
        /// 检查更新服务，指定服务
        /// </summary>
        private void CheckUpdateInfo()
        {
            // Builds a new model per click; the automatic checker in updateVm is left untouched.
            UpdateViewModel upvm = new UpdateViewModel();
            upvm.ManualGetSoftwareUpdateInfo();
        }

        /// <summary>
        /// 获取检查更新的服务
        /// </summary>
        /// <returns></returns>
        private UpdateViewModel GetUpdateViewModel()
        {
            // Returns the stored checker, or a new one that is not stored.
            if (this.updateVm != null)
            {
                return this.updateVm;
            }
            return new UpdateViewModel();
        }

        /// <summary>
        /// 按方向键切换模式
        /// </summary>
        private void SwitchLeftCommand()
        {
            try
            {
                
                // The visible window is the non-library tabs whose border is visible; the library
                // tab is never part of it.
                IEnumerable<TabHeaderViewModel> TabheadEnumerable = TabButtonControlList.Where(t => t.BorderVisibility == Visibility.Visible&&t.IsiTunesLib==false);
                if (TabheadEnumerable != null && TabheadEnumerable.Count() > 0)
                {
                    TabHeaderViewModel FirstTabheadvm = TabheadEnumerable.First();
                    TabHeaderViewModel LastTabheadvm = TabheadEnumerable.Last();
                    IEnumerable<TabHeaderViewModel> tabheadEnumerable = TabheadEnumerable.Where(t => t.IsSelectTab == true);
                    if (tabheadEnumerable != null && tabheadEnumerable.Count() > 0)
                    {
                        TabHeaderViewModel Tabheadvm = tabheadEnumerable.First();
                        int indexof = TabButtonControlList.IndexOf(Tabheadvm);
                        // If the selected tab is inside the window, the selection moves to the
                        // list entry on its left if that one is enabled, or else to the first
                        // enabled tab in the window. The window does not move.
                        if (FirstTabheadvm.DeviceIdentity != Tabheadvm.DeviceIdentity)
                        {
                            #region 设备选中切换到上一选项卡设备
                            if (TabButtonControlList[indexof - 1].IsTabEnabled)
                            {
                                SetTabSelect(TabButtonControlList[indexof-1]);
                            }
                            else
                            {
                                //有可用的上一级
                                IEnumerable<TabHeaderViewModel> IsTabEnumerble = TabheadEnumerable.Where(t => t.IsTabEnabled == true);
                                if (IsTabEnumerble != null && IsTabEnumerble.Count() > 0)
                                {
                                    SetTabSelect(IsTabEnumerble.First());
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            #region 设备选中后左侧按切换
                            // If the selected tab is at the window's left edge, the window scrolls
                            // left by one. The last visible tab collapses, the tab on the left is
                            // shown and selected if enabled, and reaching index 1 disables the
                            // left arrow. For example, [library, A..F] with B..F visible and B
                            // selected: F collapses, A shows and is selected, and the left arrow
                            // is disabled.
                            if (!this.TabRightBtnEnabled)
                            {
                                this.TabRightBtnEnabled = true;
                            }
                            LastTabheadvm.BorderVisibility = Visibility.Collapsed;
                            if (indexof - 1 >= 0)
                            {
                                if (TabButtonControlList[indexof-1].IsTabEnabled)
                                {
                                    SetTabSelect(TabButtonControlList[indexof-1]);
                                }
                                TabButtonControlList[indexof - 1].BorderVisibility = Visibility.Visible;
                                if (indexof-1 == 1)
                                {
                                    this.TabLeftBtnEnabled = false;
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 按方向键切换模式右侧
        /// </summary>
        private void SwitchRightCommand()
        {
            try
            {
               
                IEnumerable<TabHeaderViewModel> TabheadEnumerable = TabButtonControlList.Where(t => t.BorderVisibility == Visibility.Visible && t.IsiTunesLib == false);
                if (TabheadEnumerable != null && TabheadEnumerable.Count() > 0)
                {
                    TabHeaderViewModel FirstTabheadvm = TabheadEnumerable.First();
                    TabHeaderViewModel LastTabheadvm = TabheadEnumerable.Last();
                    // LastIndexOf is the list index of the window's right edge.
                    int LastIndexOf = TabButtonControlList.IndexOf(LastTabheadvm);
                    IEnumerable<TabHeaderViewModel> tabheadEnumerable = TabheadEnumerable.Where(t => t.IsSelectTab == true);
                    int tabSelectIndexOf = 0;
                    if (tabheadEnumerable != null && tabheadEnumerable.Count() > 0)
                    {
                        tabSelectIndexOf = TabButtonControlList.IndexOf(tabheadEnumerable.First());
                        // If the window already ends at the list end, the selection moves one step
                        // right, or to the first enabled visible tab when that one is disabled.
                        // Reaching the last index disables the right arrow.
                        if (LastIndexOf == this.TabButtonControlList.Count - 1)
                        {
                            if (tabSelectIndexOf < LastIndexOf)
                            {
                                TabHeaderViewModel tabvm = TabButtonControlList[tabSelectIndexOf + 1];
                                if (tabvm.IsTabEnabled)
                                {
                                    SetTabSelect(tabvm);
                                }
                                else
                                {
                                    #region 按左右健没有选中可用Tab的情况
                                    //有可用的上一级
                                    IEnumerable<TabHeaderViewModel> IsTabEnumerble = TabheadEnumerable.Where(t => t.IsTabEnabled == true);
                                    if (IsTabEnumerble != null && IsTabEnumerble.Count() > 0)
                                    {
                                        SetTabSelect(IsTabEnumerble.First());                                        
                                    }
                                    #endregion 
                                }
                            }
                            IEnumerable<TabHeaderViewModel> TabheadEnu = TabheadEnumerable.Where(t => t.IsSelectTab == true);
                            if (TabheadEnu != null && TabheadEnu.Count() > 0)
                            {
                                tabSelectIndexOf = TabButtonControlList.IndexOf(TabheadEnu.First());
                                if (tabSelectIndexOf == LastIndexOf)
                                {
                                    this.TabRightBtnEnabled = false;
                                }
                            }                        
                        }
                        else
                        {
                            // If more tabs lie to the right, the window scrolls right by one. The
                            // first visible tab collapses, the next tab is selected if enabled,
                            // and the tab after the window is shown. For example, [library, A..F]
                            // with A..E visible and C selected: A collapses, D is selected if
                            // enabled, and F shows.
                            if (!this.TabLeftBtnEnabled)
                            {
                                this.TabLeftBtnEnabled = true;
                            }
                            FirstTabheadvm.BorderVisibility = Visibility.Collapsed;                            
                            TabHeaderViewModel tabvm = TabButtonControlList[tabSelectIndexOf + 1];
                            if (tabvm.IsTabEnabled)
                            {
                                SetTabSelect(tabvm);
                            }
                            if (LastIndexOf + 1 <= TabButtonControlList.Count - 1)
                            {                                
                                TabButtonControlList[LastIndexOf + 1].BorderVisibility = Visibility.Visible;
                            }                            
                        }
                        
                    }
                    else
                    {
                        // With no selection inside the window, its first tab is selected.
                        SetTabSelect(FirstTabheadvm);
                    }
                }                
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 根据窗口状态控制选项卡的显示
        /// </summary>
        /// <param name="showcount"></param>
        /// <param name="state"></param>
        public void ControlTabShow(int showcount , WindowState state)
        {
            try
            {                
                // The count and window state are stored for later. A maximized window shows the
                // first showcount tabs.
                this.showtabcount = showcount;
                this.windowstate = state;
                if (state == WindowState.Maximized)
                {
                    RoutinelyShowTab(showcount);
                }
                else if (state == WindowState.Normal)
                {

                    IEnumerable<TabHeaderViewModel> selectedTabs = this.TabButtonControlList.Where(t => t.IsSelectTab == true);
                    if (selectedTabs != null && selectedTabs.Count() > 0)
                    {
                        TabHeaderViewModel SelectTabvm = selectedTabs.First();
                        Int32 selectIndex = TabButtonControlList.IndexOf(SelectTabvm);
                        // In a normal window the layout depends on the selected tab's position:
                        // index 0 or 1 uses the plain layout, the last index SelectLastTab, and
                        // anything else SelectOthersTab. The first two checks come first, so with
                        // two tabs a selected index 1 gets the plain layout. With no selection, or
                        // in a minimized window, the tabs stay as they are.
                        if (selectIndex == 0)
                        {
                            RoutinelyShowTab(showcount);
                        }
                        else if (selectIndex == 1)
                        {
                            SelectFirstTab(showcount);
                        }
                        else if (selectIndex == this.TabButtonControlList.Count - 1)
                        {
                            SelectLastTab(showcount);
                        }
                        else if (selectIndex > 0 && selectIndex < this.TabButtonControlList.Count)
                        {                            
                            SelectOthersTab(showcount,selectIndex);
                        }
                    }
                }
                // Shows or hides the arrow panel to match the result.
                this.CheckVisibleTabHeader();
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// 常规显示Tab方式
        /// </summary>
        /// <param name="showcount"></param>
        private void RoutinelyShowTab(Int32 showcount)
        {
            // Shows the first showcount tabs and collapses the rest. For example, seven tabs with
            // showcount 5 show indices 0 to 4. The arrows become right-on, left-off even when
            // everything fits; CheckVisibleTabHeader then hides the panel.
            for (int i = 0; i < this.TabButtonControlList.Count; i++)
            {
                if (i < showcount)
                {
                    TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                }
                else
                {
                    TabButtonControlList[i].BorderVisibility = Visibility.Collapsed;
                }
            }
            TabRightBtnEnabled = true;
            TabLeftBtnEnabled = false;
        }

        /// <summary>
        /// iTunesLib下显示第一刷新者限值
        /// </summary>
        /// <param name="showcount"></param>
        private void SelectFirstTab(Int32 showcount)
        {
            // Same layout as RoutinelyShowTab: the first showcount tabs are shown, the right arrow
            // is on and the left one off.
            for (int i = 0; i < this.TabButtonControlList.Count; i++)
            {
                if (i < showcount)
                {
                    TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                }
                else
                {
                    TabButtonControlList[i].BorderVisibility = Visibility.Collapsed;
                }
            }
            TabRightBtnEnabled = true;
            TabLeftBtnEnabled = false;
        }

        /// <summary>
        /// 最后一刷新者限值
        /// </summary>
        /// <param name="showcount"></param>
        private void SelectLastTab(Int32 showcount)
        {
            // The library tab stays visible and counts as one. Tabs are then shown from the end
            // backwards until showcount is reached, and earlier non-library tabs collapse. For
            // example, [library, A..F] with showcount 5 shows the library, C, D, E and F and
            // collapses A and B; the right arrow is off and the left on.
            IEnumerable<TabHeaderViewModel> ItunesLibEnu = this.TabButtonControlList.Where(t => t.IsiTunesLib == true);
            if (ItunesLibEnu != null)
            {
                Int32 firstShowCount = 0;
                if (ItunesLibEnu.Count() > 0)
                {
                    ItunesLibEnu.First().BorderVisibility = Visibility.Visible;
                    firstShowCount = 1;
                }
                for (int i = this.TabButtonControlList.Count - 1; i >= 0; i--)
                {
                    if (firstShowCount < showcount)
                    {
                        TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                        firstShowCount++;
                    }
                    else
                    {
                        if (!TabButtonControlList[i].IsiTunesLib)
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Collapsed;
                        }
                    }
                }
                TabRightBtnEnabled = false;
                TabLeftBtnEnabled = true;
            }
        }

        /// <summary>
        /// 其他值的显示限制
        /// </summary>
        /// <param name="showcount"></param>
        private void SelectOthersTab(Int32 showcount, Int32 selectTabindexOf)
        {
            //先加载之前的数量
            IEnumerable<TabHeaderViewModel> ItunesLibEnu = this.TabButtonControlList.Where(t => t.IsiTunesLib == true);
            Int32 firstShowCount = 0;
            if (ItunesLibEnu != null && ItunesLibEnu.Count() > 0)
            {
                ItunesLibEnu.First().BorderVisibility = Visibility.Visible;
                firstShowCount = 1;
            }
            // lessCount is the number of tabs from the selected one to the end, inclusive.
            Int32 lessCount = this.TabButtonControlList.Count - selectTabindexOf;
            // With enough tabs to the right, the showcount non-library tabs starting at the
            // selection are shown. For example, showcount 3 and [library, A..F] with B selected at
            // index 2 gives lessCount 5, so B, C and D show with the library while A, E and F
            // collapse.
            if (lessCount > showcount)
            {
                for (int i = 0; i < this.TabButtonControlList.Count; i++)
                {
                    if (!TabButtonControlList[i].IsiTunesLib)
                    {
                        //当选项卡的数量大于显示IndexOf后>showcount
                        if (selectTabindexOf <= i && i < selectTabindexOf + showcount)
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                        }
                        else
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            else
            {
                // With too few tabs to the right, the loop runs left to right. It first shows the
                // tabs from index (selected minus lessCount) up to the selection, then the
                // selection and beyond, until the count, library included, reaches showcount. For
                // example, showcount 5 and [library, A..F] with E selected at index 5 gives
                // lessCount 2, so C and D, then E and F, are shown, and A and B collapse.
                for (int i = 0; i < this.TabButtonControlList.Count; i++)
                {
                    if (!TabButtonControlList[i].IsiTunesLib)
                    {   
                        if (i >= selectTabindexOf && firstShowCount != showcount)
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                            firstShowCount++;
                        }
                        else if (i >= selectTabindexOf - lessCount && i < selectTabindexOf && firstShowCount != showcount)
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Visible;
                            firstShowCount++;
                        }
                        else
                        {
                            TabButtonControlList[i].BorderVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            // Both arrows are enabled for a selection in the middle.
            TabRightBtnEnabled = true;
            TabLeftBtnEnabled = true;
        }

        /// <summary>
        /// Hides the arrow panel when every header is visible, and shows it otherwise.
        /// </summary>
        private void CheckVisibleTabHeader()
        {
            IEnumerable<TabHeaderViewModel> tabHeadEnumable = this.TabButtonControlList.Where(t => t.BorderVisibility == Visibility.Visible);
            if (tabHeadEnumable.Count() == this.TabButtonControlList.Count())
            {
                TabSwitchPanel = Visibility.Collapsed;
            }
            else
            {
                TabSwitchPanel = Visibility.Visible;
            }
        }

        #endregion
    }
}
