/*
 * Holds the bindable state of one tab header in the device tab strip: its identity, name, images,
 * flags, and whether its Wi-Fi, charging and close marks show. Every setter stores the value and
 * raises a change notification under the property's own name, so bound controls update on each
 * assignment, even when the value is unchanged. Closing is signalled the same way, through a
 * change notification named CloseTab instead of a method call, so whatever listens to
 * PropertyChanged decides what closing does.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TransferUI.Controls;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One tab header: a device, the library tab or the no-device tab.
    /// </summary>
    public class TabHeaderViewModel : ViewModelBase
    {
        public TabHeaderViewModel()
        {
            // No CloseTab property exists, so the notification is only a signal. A listener has to
            // compare PropertyName with "CloseTab" and cannot read a value under that name.
            CloseTabCommand = new RelayCommand((param) => OnPropertyChanged("CloseTab"));
        }

        /// <summary>
        /// The close mark: asks the main window to close this tab by raising "CloseTab".
        /// </summary>
        public ICommand CloseTabCommand { get; private set; }

        /// <summary>
        /// Holding a control in the view model ties this header to that control instance, and
        /// nothing in this class sets it.
        /// </summary>
        private TabButtonControl _tabControl;
        public TabButtonControl TabControl
        {
            get { return _tabControl; }
            set { _tabControl = value; OnPropertyChanged("TabControl"); }
        }

        /// <summary>
        /// Starts null, because nothing in this class gives it a default.
        /// </summary>
        private string _deviceIdentity;
        public string DeviceIdentity
        {
            get { return _deviceIdentity; }
            set { _deviceIdentity = value; OnPropertyChanged("DeviceIdentity"); }
        }

        private string _deviceName;
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; OnPropertyChanged("DeviceName"); }
        }

        private string _deviceImagePath;
        public string DeviceImagePath
        {
            get { return _deviceImagePath; }
            set { _deviceImagePath = value; OnPropertyChanged("DeviceImagePath"); }
        }

        private string _chargingImagePath;
        public string ChargingImagePath
        {
            get { return _chargingImagePath; }
            set { _chargingImagePath = value; OnPropertyChanged("ChargingImagePath"); }
        }

        /// <summary>
        /// Despite the Path in its name, this holds an ImageSource, not a path string like
        /// DeviceImagePath and ChargingImagePath.
        /// </summary>
        private ImageSource _tabBgImagePath;
        public ImageSource TabBgImagePath
        {
            get { return _tabBgImagePath; }
            set { _tabBgImagePath = value; OnPropertyChanged("TabBgImagePath"); }
        }

        private bool _isNoConnect;
        public bool IsNoConnect
        {
            get { return _isNoConnect; }
            set { _isNoConnect = value; OnPropertyChanged("IsNoConnect"); }
        }

        private bool _isiTunesLib;
        public bool IsiTunesLib
        {
            get { return _isiTunesLib; }
            set { _isiTunesLib = value; OnPropertyChanged("IsiTunesLib"); }
        }

        /// <summary>
        /// Both this and IsTabEnabled start false, so a new header is unselected and disabled until
        /// a caller sets them.
        /// </summary>
        private bool _isSelectTab;
        public bool IsSelectTab
        {
            get { return _isSelectTab; }
            set { _isSelectTab = value; OnPropertyChanged("IsSelectTab"); }
        }

        private bool _isTabEnabled;
        public bool IsTabEnabled
        {
            get { return _isTabEnabled; }
            set { _isTabEnabled = value; OnPropertyChanged("IsTabEnabled"); }
        }

        private bool _isSwitch;
        public bool IsSwitch
        {
            get { return _isSwitch; }
            set { _isSwitch = value; OnPropertyChanged("IsSwitch"); }
        }

        /// <summary>
        /// The Wi-Fi, charging and close marks start Hidden, which still reserves their layout
        /// space, unlike Collapsed, so the header keeps its size when one appears.
        /// </summary>
        private Visibility _visibilityWifi = Visibility.Hidden;
        public Visibility VisibilityWifi
        {
            get { return _visibilityWifi; }
            set { _visibilityWifi = value; OnPropertyChanged("VisibilityWifi"); }
        }

        private Visibility _visibilityCharging = Visibility.Hidden;
        public Visibility VisibilityCharging
        {
            get { return _visibilityCharging; }
            set { _visibilityCharging = value; OnPropertyChanged("VisibilityCharging"); }
        }

        private Visibility _visibilityClose = Visibility.Hidden;
        public Visibility VisibilityClose
        {
            get { return _visibilityClose; }
            set { _visibilityClose = value; OnPropertyChanged("VisibilityClose"); }
        }

        /// <summary>
        /// This is the only visibility here that starts Visible.
        /// </summary>
        private Visibility _borderVisibility = Visibility.Visible;
        public Visibility BorderVisibility
        {
            get { return _borderVisibility; }
            set { _borderVisibility = value; OnPropertyChanged("BorderVisibility"); }
        }
    }
}
