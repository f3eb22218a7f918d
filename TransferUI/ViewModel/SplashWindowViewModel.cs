using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ImobiePodLib;
using ToolsHelper.SysLog;
using TransferUI.Utilities;
using TransferUI.View;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// Drives the splash window, then starts the program: once the splash is shown it builds the
    /// main window and its view model, shows it, hides the splash, and joins the device
    /// notifications to the main view model.
    /// </summary>
    public class SplashWindowViewModel : ViewModelBase
    {
        private MainWindow _mainWindow;

        private MainWindowViewModel _mainViewModel;

        public SplashWindowViewModel()
        {
            ProductTitle = CommonTool.SetWindowTitle();
            LoadingText = LanguageResManager.GetResourceValue("Splash_Text_Loading");
        }

        /// <summary>
        /// The splash window this model drives.
        /// </summary>
        public SplashWindow SplashWindow { get; set; }

        /// <summary>
        /// The product name and version shown on the splash.
        /// </summary>
        public string ProductTitle { get; private set; }

        /// <summary>
        /// The loading text shown on the splash.
        /// </summary>
        public string LoadingText { get; private set; }

        /// <summary>
        /// Runs once the splash has been shown (SplashWindow.ContentRendered): builds and shows the
        /// main window, then hides the splash.
        /// </summary>
        public void StartProgram()
        {
            LogMessager.WriteDebug("Splash shown - begin to start the main window");
            // The media library exists when the iTunes folder of the music folder does.
            DowniTunesType downiTunes = DowniTunesType.NoInstall;
            if (Directory.Exists(Path.Combine(iTunesAnalyze.Util.UtilTool.ReadiTunesMuiscFolder(), "iTunes")))
            {
                downiTunes = DowniTunesType.None;
            }

            _mainWindow = new MainWindow();
            _mainViewModel = new MainWindowViewModel(downiTunes, _mainWindow);
            MainViewManager.getInstence().MainWindowObject = _mainWindow;
            _mainViewModel.NavRowPanel = _mainWindow.NavRowPanel;
            _mainViewModel.OpacityNoConnectBorder = _mainWindow.NoConnectBorder;
            _mainViewModel.ControlControl = _mainWindow.ControlView;
            _mainViewModel.splashwindow = SplashWindow;
            _mainWindow.isLoadiTunes = ToolsHelper.RegisterInfo.SoftwareInfo.getInstence().IsSupportiTunesLib;
            _mainWindow.DataContext = _mainViewModel;
            // The device notifications start after the window's own Loaded handler has run
            // LoadiTunesLib and LoadCheckUpdateSoftware, which creates the device caches.
            _mainWindow.Loaded += MainWindow_Loaded;
            _mainWindow.Show();
            SplashWindow.Hide();
            LogMessager.WriteDebug("Main window shown, splash hidden");
        }

        /// <summary>
        /// Subscribes the device events with the threads the main view model needs, then starts
        /// listening for devices.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _mainWindow.Loaded -= MainWindow_Loaded;
            Dispatcher dispatcher = Application.Current.Dispatcher;
            MainWindowViewModel mainViewModel = _mainViewModel;

            // Building a tab creates controls, so it runs on the UI thread.
            Device.DeviceConnected += (info) => dispatcher.Invoke(new Action(() => mainViewModel.StructureDeviceTabView(info)));
            // Loading blocks and marshals its own dialogs, so it runs on a worker thread. Once a
            // device has loaded, selecting its tab recounts the menu (IsLoadFirstTab).
            Device.DeviceLoaded += (identity) =>
            {
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        mainViewModel.IPodLoadFinish(identity);
                        mainViewModel.IsLoadFirstTab = true;
                    }
                    catch (Exception ex)
                    {
                        LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                    }
                }));
                thread.IsBackground = true;
                thread.Start();
            };
            // Removing a tab changes the bound tab list, so it runs on the UI thread.
            Device.DeviceRemoved += (identity) => dispatcher.Invoke(new Action(() => mainViewModel.DeleteTabByKey(identity)));
            Device.ServiceFailed += () => mainViewModel.OpenServiceFaild();
            Device.NeedCreateXML += mainViewModel.OnNeedCreateXMLEvent;
            Device.StartListeningForDeviceChanges();
            LogMessager.WriteDebug("Listening for device changes");
        }
    }
}
