/*
 * Holds the localized prompt for the page shown while no device is ready. It maps a
 * DeviceConnectType to a resource key, looks up the text and raises a change notification for
 * ConnectPrompt so bound views update. The constructor shows the reconnect prompt until a caller
 * passes another state to updateConnectPrompt.
 */
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// The prompt of the no-device page.
    /// </summary>
    public class NoConnectViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts with the prompt to connect a device.
        /// </summary>
        public NoConnectViewModel()
        {
            // Going through the same method means the first text comes from the resource file,
            // just like every later change.
            updateConnectPrompt(DeviceConnectType.reconnect);
        }

        private string _connectPrompt;

        /// <summary>
        /// The prompt shown.
        /// </summary>
        public string ConnectPrompt
        {
            get { return _connectPrompt; }
            set
            {
                _connectPrompt = value;
                // The string must match the property name exactly, or bound views never see the
                // change.
                OnPropertyChanged("ConnectPrompt");
            }
        }

        /// <summary>
        /// Shows the prompt for a connection state.
        /// </summary>
        public void updateConnectPrompt(DeviceConnectType type)
        {
            string key;
            switch (type)
            {
                case DeviceConnectType.connecting:
                    key = "NoConnect_Prompt_Connecting";
                    break;
                case DeviceConnectType.preparedate:
                    key = "NoConnect_Prompt_PrepareData";
                    break;
                case DeviceConnectType.loadingview:
                    key = "NoConnect_Prompt_LoadingView";
                    break;
                case DeviceConnectType.wifiSwitchUsb:
                    key = "NoConnect_Prompt_WifiSwitchUsb";
                    break;
                case DeviceConnectType.usbSwitchWifi:
                    key = "NoConnect_Prompt_UsbSwitchWifi";
                    break;
                // Any value not listed above falls through to default, so it also gets the
                // reconnect prompt.
                case DeviceConnectType.reconnect:
                default:
                    key = "NoConnect_Prompt_Reconnect";
                    break;
            }
            // Assigning through the property rather than the field is what raises the change
            // notification.
            ConnectPrompt = LanguageResManager.GetResourceValue(key);
        }
    }
}
