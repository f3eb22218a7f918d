/*
 * Code-behind for a borderless main window. It supplies its own chrome: dragging and double-click
 * maximising from the header, the minimise, maximise and close buttons, and a drop shadow that
 * changes with focus and window state. Resizing runs through Window_SizeChanged, then
 * SetWindowMaximizedOrNormalStyle, then SetMainPanelMarginAndEffect, which size the panels by
 * subtracting the heights of their neighbours. MaxBtn.Tag (0 normal, 1 maximised) and MaxBtn's
 * style are shared state that every maximise path updates together. Menu handlers open modal
 * dialogs owned by this window or launch URLs, and file drops and start-up loading go through the
 * MainWindowViewModel held in DataContext.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Diagnostics;
using System.Windows.Forms;
using ToolsHelper.Tool;
using TransferUI.ViewModel;
using TransferUI.Controls;
using TransferUI.View.Windows;
using TransferUI.Utilities;
using TransferUI.ViewModel.WindowViewModel;

namespace TransferUI.View
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 是否加载ITUNES
        /// </summary>
        public bool isLoadiTunes = true;

        /// <summary>
        /// MainWindow 构造函数
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // A borderless window maximises over the whole screen. Capping the height at the
            // primary screen's working area, in device-independent units, keeps the taskbar
            // visible.
            this.MaxHeight = SystemParameters.WorkArea.Height;
            // CreateMenu writes to menu_about and menu_home, which exist only after
            // InitializeComponent has built the element tree, so it must run after that call.
            CreateMenu();
        }

        /// <summary>
        /// Files dropped on the content area go to the selected menu node's DropCommand, as the
        /// dropped file paths (string[]).
        /// </summary>
        private void ContentBorder_Drop(object sender, System.Windows.DragEventArgs e)
        {
            MainWindowViewModel model = this.DataContext as MainWindowViewModel;
            // GetData returns null when the dropped data has no file list, for example dragged
            // text, and the command is then skipped. CanExecute is not consulted before Execute.
            string[] files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
            if (model != null && model.DropCommand != null && files != null)
            {
                model.DropCommand.Execute(files);
            }
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext is expected to be set before Loaded fires. If it is missing or of
            // another type, no library or update loading happens, but the log line still runs.
            MainWindowViewModel model = this.DataContext as MainWindowViewModel;

            if (model != null)
            {
                // isLoadiTunes is a public field, so a caller can only suppress the library load
                // by setting it to false between construction and Loaded.
                if (isLoadiTunes)
                {
                    model.LoadiTunesLib(this);
                }
                model.LoadCheckUpdateSoftware(this);
            }
            ToolsHelper.SysLog.LogMessager.WriteInfo("Main window loaded successfully!");
        }

        private void CreateMenu()
        {
            // Both resource strings are used as composite format templates, with {0} filled by the
            // product name. A template that refers to {1} or higher makes string.Format throw a
            // FormatException here, during construction.
            string aboutText = LanguageResManager.GetResourceValue("MainWindow_Menu_About");
            string homeText = LanguageResManager.GetResourceValue("MainWindow_Menu_Home");
            string programName = ToolsHelper.RegisterInfo.SoftwareInfo.getInstence().ProductName;

            menu_about.Header = string.Format(aboutText, programName);
            menu_home.Header = string.Format(homeText, programName);
        }

        /// <summary>
        /// 界面虚的拖动
        /// </summary>
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // OriginalSource is the innermost element hit, not the StackPanel, so dragging
                // depends on what was clicked.
                object obj = e.OriginalSource;
                // Images and Grids never start a drag or toggle maximise, and neither does the
                // WrapPanel named btnpanel.
                if (!(obj is Image || obj is Grid))
                {
                    bool canDrag = true;
                    if (obj is WrapPanel)
                    {
                        WrapPanel wrapPanel = obj as WrapPanel;
                        if (wrapPanel.Name == "btnpanel")
                        {
                            canDrag = false;
                        }
                    }

                    if (canDrag)
                    {
                        // Anything else drags by default. A TextBlock drags only if its name
                        // contains lblTitle, and a Border is excluded when its name contains
                        // tabBorder.
                        bool extendTitle = true;
                        if (obj is TextBlock)
                        {
                            TextBlock col = obj as TextBlock;
                            if(!col.Name.Contains("lblTitle"))
                            {
                                extendTitle = false;
                            }
                        }
                        if (obj is Border)
                        {
                            Border col = obj as Border;
                            if (col.Name.Contains("tabBorder"))
                            {
                                extendTitle = false;
                            }
                        }

                        if (extendTitle)
                        {
                            if (e.ClickCount == 1)
                            {
                                // DragMove runs a modal move loop until the button is released. It
                                // throws if the left button is no longer pressed, and the empty
                                // catch absorbs that.
                                this.DragMove();
                            }
                            else if (e.ClickCount == 2)
                            {
                                // A double click toggles state the same way MaxBtn_Click does, so
                                // the Tag and the button style stay consistent whichever path is
                                // used. A ClickCount of 3 or more does nothing.
                                if (this.WindowState != WindowState.Maximized)
                                {
                                    MaxBtn.SetResourceReference(FrameworkElement.StyleProperty, "WindowNormal");
                                    MaxBtn.Tag = 1;
                                    this.WindowState = WindowState.Maximized;
                                }
                                else
                                {
                                    MaxBtn.SetResourceReference(FrameworkElement.StyleProperty, "WindowMax");                    
                                    MaxBtn.Tag = 0;
                                    this.WindowState = WindowState.Normal;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 窗口最小化
        /// </summary>
        private void MinBtn_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 窗口最大化
        /// </summary>
        private void MaxBtn_Click(object sender, RoutedEventArgs e)
        {
            // The Tag is compared as text, so both a string "0" and the integer 0 assigned below
            // count as the normal state. Any other value is treated as maximised.
            if (MaxBtn.Tag.ToString() == "0")
            {
                MaxBtn.SetResourceReference(FrameworkElement.StyleProperty, "WindowNormal");
                MaxBtn.Tag = 1;
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                MaxBtn.SetResourceReference(FrameworkElement.StyleProperty, "WindowMax");
                MaxBtn.Tag = 0;
                this.WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// 关闭软件
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The singleton's device dictionaries are emptied before the device layer is torn
            // down.
            DeviceViewModel devAll = DeviceViewModel.getInstence();
            if (devAll.DictionaryDeviceControl != null)
            {
                devAll.DictionaryDeviceControl.Clear();
            }

            if (devAll.DictionaryLeftMenu != null)
            {
                devAll.DictionaryLeftMenu.Clear();
            }

            // Listening for device changes stops before every CIPod is destroyed, so no change
            // notification arrives for a device that is being released.
            ImobiePodLib.Device.StopListeningForDeviceChanges();

            ImobiePodLib.CPod.CIPodManager.getInstence().DestoryAllCIPod();

            // Child processes are killed first, because killing the current process immediately
            // afterwards ends this code. Process.Kill does not raise the window's Closing event,
            // so Window_Closing does not run on this path.
            WinProcessHelper.KillAllChildProcess(Process.GetCurrentProcess().Id);
            Process.GetCurrentProcess().Kill();
        }

        #region 窗口大小变更，调整风格

        /// <summary>
        /// 窗口大小变化
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // SizeChanged is a routed event, so it also arrives from child elements. Only the
                // window's own resize is handled here.
                object obj = e.OriginalSource;
                if (obj is Window)
                {
                    Window window = obj as Window;

                    // The shadow border tracks the full window size, while MainPanel is inset
                    // inside it by the margin that SetMainPanelMarginAndEffect sets.
                    Effectborder.Height = e.NewSize.Height;
                    Effectborder.Width = e.NewSize.Width;

                    //change right tab count
                    MainWindowViewModel model = this.DataContext as MainWindowViewModel;

                    if (window.WindowState == WindowState.Maximized)
                    {
                        // When maximised, 153 units are reserved to the left and the rest is split
                        // into 196-unit tabs. For example, a width of 1920 gives 1767 / 196 =
                        // 9.02, which Convert.ToInt32 rounds to 9 tabs. That conversion rounds
                        // halves to even, so 8.5 becomes 8.
                        operatePanel.Margin = new Thickness(0, 0, 1, 4);
                        double rightPanelWidth = e.NewSize.Width - 153;
                        MaxBtn.SetResourceReference(FrameworkElement.StyleProperty, "WindowNormal");
                        MaxBtn.Tag = 1;

                        SetWindowMaximizedOrNormalStyle(e.NewSize.Height, window.WindowState);
                        switchColumn.Width = new GridLength(e.NewSize.Width - 153);

                        if (model != null)
                        {
                            int tabCount = Convert.ToInt32(rightPanelWidth / 196);
                            model.ControlTabShow(tabCount, window.WindowState);
                        }
                    }
                    else if (window.WindowState == WindowState.Normal)
                    {
                        // In the normal state, 332 units are reserved instead of 153, which leaves
                        // room for the 32-unit right margin on operatePanel. A width of 1000 gives
                        // 668 / 196 = 3.41, which rounds to 3 tabs. switchColumn still uses 153.
                        operatePanel.Margin = new Thickness(0, 0, 32, 4);
                        double rightPanelWidth = e.NewSize.Width - 332;
                        SetWindowMaximizedOrNormalStyle(e.NewSize.Height, window.WindowState);
                        switchColumn.Width = new GridLength(e.NewSize.Width - 153);

                        //change right tab count by width
                        if (model != null)
                        {
                            int tabCount = Convert.ToInt32(rightPanelWidth / 196);
                            model.ControlTabShow(tabCount, window.WindowState);
                        }
                    }

                    //change widths of other controls
                    HeadContentPanel.Width = e.NewSize.Width - 12;
                    NoConnectBorder.Width = e.NewSize.Width;
                    NoConnectControls.Width = e.NewSize.Width;
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// 设置窗口大小变更比例
        /// </summary>
        private void SetWindowMaximizedOrNormalStyle(double NewHeight, WindowState windowstate)
        {
            try
            {
                // Maximised uses no margin and a blur of 0, so the panel fills the window height.
                // Normal insets the panel by 15 units on each side, hence the height minus 30: a
                // height of 700 gives a MainPanel of 670. The blur of 17 matches Window_Activated.
                if (windowstate == WindowState.Maximized)
                {
                    MainPanel.Height = NewHeight;
                    SetMainPanelMarginAndEffect(0, 0, MainPanel.Height);
                }
                else if (windowstate == WindowState.Normal)
                {
                    double blurRadius = 17;
                    MainPanel.Height = NewHeight - 30;
                    SetMainPanelMarginAndEffect(15, blurRadius, MainPanel.Height);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 设置窗口的margin和效果
        /// </summary>
        /// <param name="MarginValue">边距</param>
        /// <param name="BlurRadiusValue">阴影范围大小，越大越亮</param>
        private void SetMainPanelMarginAndEffect(double MarginValue, double BlurRadiusValue , double MainPanelHeight)
        {
            try
            {
                // This Effect is replaced again by Window_Activated and Window_Deactivated. A
                // maximised window therefore gets a blur of 17 back the next time it is activated.
                MainPanel.Margin = new Thickness(MarginValue, MarginValue, MarginValue, MarginValue);
                DropShadowEffect e = new DropShadowEffect();
                e.Color = Colors.Black;
                e.BlurRadius = BlurRadiusValue;
                e.ShadowDepth = 0;
                Effectborder.Effect = e;

                // The content height is MainPanel's height minus the tab row, the toolbar, the
                // bottom bar and their top margins, plus 1. For example, 670 − 40 − 50 − 30 − 0 −
                // 0 + 1 = 551. ActualHeight values come from the last layout pass, so they can lag
                // a size change by one pass.
                double tabBottomHeight = MainPanelHeight - tabPanel.ActualHeight - ToolPanel.ActualHeight - BottomBorder.ActualHeight - 
                    ContentBorder.Margin.Top - BottomBorder.Margin.Top + 1;

                ContentBorder.Height = tabBottomHeight;
                iTunesLibBorder.Height = tabBottomHeight;
                iTunesLibControl.Height = tabBottomHeight;
                MenuListView.Height = tabBottomHeight;
                // ControlView gets whatever is left below the navigation row inside the content
                // border.
                ControlView.Height = ContentBorder.Height - NavRowPanel.ActualHeight;

                //未连接提示界面
                NoConnectBorder.Height = MainPanelHeight - tabPanel.ActualHeight - BottomBorder.ActualHeight -
                    BottomBorder.Margin.Top - NoConnectBorder.Margin.Top;
                NoConnectControls.Height = NoConnectBorder.Height;
            }
            catch(Exception)
            {

            }
        }

        #endregion

        /// <summary>
        /// 窗口失去焦点
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // A smaller blur of 10 while the window is inactive and 17 while it is active gives a
            // visual cue for focus.
            DropShadowEffect dse = new DropShadowEffect();
            dse.Color = Colors.Black;
            dse.BlurRadius = 10;
            dse.ShadowDepth = 0;
            Effectborder.Effect = dse;
        }

        /// <summary>
        /// 窗口获得交点
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            DropShadowEffect dse = new DropShadowEffect();
            dse.Color = Colors.Black;
            dse.BlurRadius = 17;
            dse.ShadowDepth = 0;
            Effectborder.Effect = dse;
        }

        /// <summary>
        /// 菜单按钮弹出菜单
        /// </summary>
        private void MenuImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The menu opens below the menu image at a fixed width of 178.
            MenuItmes.IsOpen = true;
            MenuItmes.PlacementTarget = MenuImg;
            MenuItmes.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            MenuItmes.Width = 178;
        }

        /// <summary>
        /// 菜单按钮右键不弹出菜单
        /// </summary>
        private void MenuImg_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right click closes the menu and sets its width to 0, so it cannot appear from a
            // right click. The next left click restores a width of 178.
            MenuItmes.IsOpen = false;
            MenuItmes.Width = 0;
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 窗口正在关闭
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                MainWindowViewModel model = this.DataContext as MainWindowViewModel;
                // The splash window is closed explicitly, because Shutdown below would otherwise
                // have to close it along with other open windows.
                if (model != null && model.splashwindow != null)
                {
                    model.splashwindow.Close();
                }

                // Every process named imobietrans is killed, compared case-insensitively through
                // ToLower. An exception from any Kill, for example a process that has already
                // exited, leaves the loop, and Shutdown is then skipped by the catch.
                foreach (Process process in Process.GetProcesses())
                {
                    if (process.ProcessName.ToLower() == "imobietrans")
                    {
                        process.Kill();
                    }
                }

                System.Windows.Application.Current.Shutdown();
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// 关于
        /// </summary>
        private void menu_about_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the About window closes. Owner keeps it centred and on top
            // of this window.
            AboutWindowViewModel viewModel = new AboutWindowViewModel();
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.DataContext = viewModel;
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// 联系客户
        /// </summary>
        private void menu_contactUs_Click(object sender, RoutedEventArgs e)
        {
            SupportWindowViewModel viewModel = new SupportWindowViewModel();
            SupportWindow supportWindow = new SupportWindow();
            supportWindow.DataContext = viewModel;
            supportWindow.Owner = this;
            supportWindow.ShowDialog();
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        private void menu_Exit_Click(object sender, RoutedEventArgs e)
        {
            // Unlike CloseBtn_Click, this path goes through Close and so raises Window_Closing.
            this.Close();
        }

        /// <summary>
        /// 访问官方网站
        /// </summary>
        private void menu_home_Click(object sender, RoutedEventArgs e)
        {
            // URLs come from the language resources, so each language can point to its own page.
            CommonTool.OpenURL_shellMethod(LanguageResManager.GetResourceValue("Home_Url"));
        }

        /// <summary>
        /// 访问使用指南
        /// </summary>
        private void menu_support_Click(object sender, RoutedEventArgs e)
        {
            CommonTool.OpenURL_shellMethod(LanguageResManager.GetResourceValue("Guid_Url"));
        }

        /// <summary>
        /// 访问Facebook
        /// </summary>
        private void menu_facebook_Click(object sender, RoutedEventArgs e)
        {
            CommonTool.OpenURL_shellMethod(LanguageResManager.GetResourceValue("Facebook_Url"));
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        private void menu_update_Click(object sender, RoutedEventArgs e)
        {
            // A new UpdateViewModel is created for each click. This manual check is separate from
            // the automatic check started in Window_Loaded.
            UpdateViewModel viewModel = new UpdateViewModel();
            viewModel.ManualGetSoftwareUpdateInfo();
        }

        #region MyRegion

        private void DataContentPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ControlView is kept at the full height of the data panel whenever that panel
            // resizes.
            ControlView.Height = e.NewSize.Height;
        }

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ControlView is kept at the right-hand border's height minus the navigation row.
            ControlView.Height = BorderRightContent.ActualHeight - NavRowPanel.ActualHeight;
        }

        #endregion

        private void menu_restore_Click(object sender, RoutedEventArgs e)
        {
            // Only a result of 1, meaning at least one device is connected without WiFi, opens
            // Restore. WiFi-only (-1) and no device (0) both show the message.
            if (CheckExistDevices() > 0)
            {
                RestoreWindow restoreWindow = new RestoreWindow();
                // The restore view model receives its window, so it can act on the window it is
                // bound to.
                RestoreViewModel restoreVM = new RestoreViewModel(restoreWindow);
                restoreWindow.DataContext = restoreVM;
                restoreWindow.Owner = this;
                restoreWindow.ShowDialog();
            }
            else
            {
                CommonTool.NoSelectMessage(LanguageResManager.GetResourceValue("Message_iTunes_nothave_toDevices"));
            }
        }

        private void menu_Email_Click(object sender, RoutedEventArgs e)
        {
            MainWindowViewModel mwView = this.DataContext as MainWindowViewModel;
            if (mwView != null)
            {
                SendEmailWindow emailWindow = new SendEmailWindow();
                IntPtr mainWindowHandle = new System.Windows.Interop.WindowInteropHelper(emailWindow).Handle;

                // The email view model gets the main view model and the email window's own
                // DevicePanel, so it can read the connected devices and fill that panel.
                SendEmailViewModel emailViewModel = new SendEmailViewModel(mainWindowHandle, mwView, emailWindow.DevicePanel);
                emailWindow.DataContext = emailViewModel;
                emailWindow.Owner = this;
                emailWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 检查是否存在连接设备
        /// </summary>
        /// <returns>存在可用设备1，仅有WiFi连接设备-1，无连接或异常0</returns>
        private int CheckExistDevices()
        {
            int result = 0;
            MainWindowViewModel mwView = this.DataContext as MainWindowViewModel;
            if (mwView != null)
            {
                try
                {
                    // The iTunes library tab and the "not connected" placeholder tab are excluded,
                    // leaving only real device tabs.
                    var numberConnectedTab = from t in mwView.TabButtonControlList
                                             where t.IsiTunesLib == false &&
                                             t.IsNoConnect == false
                                             select t;
                    if (numberConnectedTab != null)
                    {
                        if (numberConnectedTab.Count() > 0)
                        {
                            // Of those tabs, only ones whose WiFi indicator is not Visible count
                            // as usable. For example, two device tabs that both show WiFi give -1,
                            // and one of two without WiFi gives 1.
                            var numberEnabledTab = from t in numberConnectedTab
                                                   where t.VisibilityWifi != System.Windows.Visibility.Visible
                                                   select t;
                            if (numberEnabledTab != null)
                            {
                                if (numberEnabledTab.Count() > 0)
                                {
                                    result = 1;
                                }
                                else
                                {
                                    result = -1;
                                }
                            }
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                }
                catch(Exception)
                {
                    // Any exception while reading the tab list, such as a null
                    // TabButtonControlList, is reported as no device.
                    result = 0;
                }
            }
            else
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// 右上角菜单展开时
        /// </summary>
        private void MenuItmes_Opened(object sender, RoutedEventArgs e)
        {
            ToolsHelper.RegisterInfo.SoftwareInfo registerInfo = ToolsHelper.RegisterInfo.SoftwareInfo.getInstence();
            // For this program type the Restore item is hidden by setting its height to 0. Nothing
            // here sets the height back, so it stays hidden for the rest of the session.
            if (registerInfo.ProgramBaseInfo.AppType == ToolsHelper.RegisterInfo.ProgramType.calriVioDriAnd)
            {
                Restore.Height = 0;
            }
        }
    }
}
