using System;
using TransferUI.Utilities;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// The prompt of the no-device page.
    /// </summary>
    public class NoConnectViewModel : ViewModelBase
    {
        /// <summary>
        /// Shows the prompt for a connection state.
        /// </summary>
        public void updateConnectPrompt(DeviceConnectType type)
        {
            throw new NotImplementedException();
        }
    }
}
