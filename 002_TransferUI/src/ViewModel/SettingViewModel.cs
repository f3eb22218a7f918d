using System;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's settings.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Applies the settings when the user leaves the page.
        /// </summary>
        public void SetConfigInfo()
        {
            throw new NotImplementedException();
        }
    }
}
