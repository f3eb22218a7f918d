/*
 * Holds a device's Summary values as properties whose setters raise OnPropertyChanged under their
 * own names, so bound fields update. The constructor only stores the identity and reads nothing.
 * LoadDeviceInfo looks the device up in CIPodManager and copies its DeviceInfo fields and
 * connection type into the properties as text.
 */
using System;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.IPodDevice.FileSystems;
using ToolsHelper.SysLog;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's Summary page: its name, type, firmware, serial number, battery and connection.
    /// </summary>
    public class DeviceInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// The identity LoadDeviceInfo hands to CIPodManager to find the device.
        /// </summary>
        private string _identify;

        public DeviceInfoViewModel(string identify, TabHeaderViewModel tab)
        {
            _identify = identify;
        }

        private string _deviceName;
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; OnPropertyChanged("DeviceName"); }
        }

        private string _deviceType;
        public string DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; OnPropertyChanged("DeviceType"); }
        }

        private string _version;
        /// <summary>
        /// The firmware version.
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; OnPropertyChanged("Version"); }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; OnPropertyChanged("SerialNumber"); }
        }

        private string _battery;
        /// <summary>
        /// The battery charge, such as "80%".
        /// </summary>
        public string Battery
        {
            get { return _battery; }
            set { _battery = value; OnPropertyChanged("Battery"); }
        }

        private string _connection;
        /// <summary>
        /// How the device is attached (Usb, Wifi).
        /// </summary>
        public string Connection
        {
            get { return _connection; }
            set { _connection = value; OnPropertyChanged("Connection"); }
        }

        /// <summary>
        /// Fills the page from the connected device; an unknown device leaves it empty.
        /// </summary>
        public void LoadDeviceInfo()
        {
            // Any exception while reading is logged with its stack trace and swallowed, so
            // properties assigned before the failure keep their new values.
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identify);
                // With no device for the identity nothing is assigned, so a page loaded earlier
                // keeps its old values.
                if (ipod != null)
                {
                    DeviceInfo info = ipod.DeviceInfo;
                    DeviceName = info.DeviceName;
                    DeviceType = info.DeviceType.ToString();
                    Version = info.Version;
                    SerialNumber = info.SerialNumber;
                    // The capacity gets a "%" appended, so a value of 80 shows as "80%".
                    Battery = info.CurrentCapacity + "%";
                    Connection = ipod.PodConnectType.ToString();
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }
    }
}
