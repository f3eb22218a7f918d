using System;
using System.Windows;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// Checks for a newer version and shows the result.
    /// </summary>
    public class UpdateViewModel : ViewModelBase
    {
        /// <summary>
        /// The open update window, or null.
        /// </summary>
        public Window updateFrm;

        /// <summary>
        /// The start-up check: shows the update window only when a newer version is found.
        /// </summary>
        public void AutoGetSoftwareUpdateInfo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The menu's check: always reports the result.
        /// </summary>
        public void ManualGetSoftwareUpdateInfo()
        {
            throw new NotImplementedException();
        }
    }
}
