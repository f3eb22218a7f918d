using System;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The target-device page.
    /// </summary>
    public class SelectDeviceViewModel : ViewModelBase
    {
        /// <summary>
        /// Rebuilds the list of target devices from the current tabs.
        /// </summary>
        public void GetDevicesList()
        {
            throw new NotImplementedException();
        }
    }
}
