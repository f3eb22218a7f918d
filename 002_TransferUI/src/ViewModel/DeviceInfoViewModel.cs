using System;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// A device's Summary page.
    /// </summary>
    public class DeviceInfoViewModel : ViewModelBase
    {
        public DeviceInfoViewModel(string identify, TabHeaderViewModel tab)
        {
            throw new NotImplementedException();
        }

        public void LoadDeviceInfo()
        {
            throw new NotImplementedException();
        }
    }
}
