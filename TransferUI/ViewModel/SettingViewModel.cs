using System;
using ImobiePodLib;
using ImobiePodLib.ConfigerPlists;
using ImobiePodLib.CPod;
using ToolsHelper.SysLog;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's settings: whether it syncs over Wi-Fi. Cached under "setting"; nothing creates
    /// it yet.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        private string _identifyKey;

        public SettingViewModel(string identifyKey)
        {
            _identifyKey = identifyKey;
            try
            {
                _enableWifi = new WifiConfigPlist(CIPodManager.getInstence().GetCIPodByKey(identifyKey)).EnableWifi;
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        private bool _enableWifi;
        public bool EnableWifi
        {
            get { return _enableWifi; }
            set { _enableWifi = value; OnPropertyChanged("EnableWifi"); }
        }

        /// <summary>
        /// Applies the settings to the device when the user leaves the page.
        /// </summary>
        public void SetConfigInfo()
        {
            try
            {
                IPod ipod = CIPodManager.getInstence().GetCIPodByKey(_identifyKey);
                if (ipod != null)
                {
                    ipod.EnableWifi(EnableWifi);
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }
    }
}
