using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ImobiePodLib;
using ImobiePodLib.CPod;
using ImobiePodLib.IPodDevice.FileSystems;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// Sends feedback e-mail about the ticked devices: one CheckBox per connected device in
    /// devicePanel, and a message to the support address that holds their details.
    /// </summary>
    public class SendEmailViewModel : ViewModelBase
    {
        private StackPanel _devicePanel;

        /// <summary>
        /// windowHandle is not used: the caller takes it before the window is shown, so it is
        /// IntPtr.Zero.
        /// </summary>
        public SendEmailViewModel(IntPtr windowHandle, MainWindowViewModel mainViewModel, StackPanel devicePanel)
        {
            _devicePanel = devicePanel;
            foreach (TabHeaderViewModel tab in mainViewModel.TabButtonControlList.Where(t => !t.IsiTunesLib && !t.IsNoConnect))
            {
                CheckBox deviceBox = new CheckBox();
                deviceBox.Content = tab.DeviceName;
                deviceBox.Tag = tab.DeviceIdentity;
                _devicePanel.Children.Add(deviceBox);
            }
        }

        /// <summary>
        /// The text above the devices.
        /// </summary>
        public string TipsText
        {
            get { return LanguageResManager.GetResourceValue("SendEmail_Tips"); }
        }

        /// <summary>
        /// The caption of the send button.
        /// </summary>
        public string SendText
        {
            get { return LanguageResManager.GetResourceValue("SendEmail_Send"); }
        }

        /// <summary>
        /// The caption of the cancel button.
        /// </summary>
        public string CancelText
        {
            get { return LanguageResManager.GetResourceValue("Dialog_Cancel"); }
        }

        /// <summary>
        /// Opens the mail client with the ticked devices' details and closes the window.
        /// </summary>
        public ICommand SendCommand
        {
            get
            {
                return new RelayCommand((param) => SendEmail());
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((param) => Window.GetWindow(_devicePanel).Close());
            }
        }

        private void SendEmail()
        {
            StringBuilder body = new StringBuilder();
            foreach (CheckBox deviceBox in _devicePanel.Children.OfType<CheckBox>().Where(c => c.IsChecked == true))
            {
                // A device whose tab is still loading has no IPod yet.
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey((string)deviceBox.Tag);
                if (ipod != null)
                {
                    DeviceInfo info = ipod.DeviceInfo;
                    body.AppendLine(string.Format(LanguageResManager.GetResourceValue("SendEmail_Device_Info"),
                        info.DeviceName, info.DeviceType, info.Version, info.SerialNumber));
                }
            }
            CommonTool.OpenURL_shellMethod("mailto:" + new UrlEntity().SupportEmail + "?body=" + Uri.EscapeDataString(body.ToString()));
            Window.GetWindow(_devicePanel).Close();
        }
    }
}
