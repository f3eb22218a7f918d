using System;
using System.Windows.Controls;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// Sends feedback e-mail about the ticked devices.
    /// </summary>
    public class SendEmailViewModel : ViewModelBase
    {
        public SendEmailViewModel(IntPtr windowHandle, MainWindowViewModel mainViewModel, StackPanel devicePanel)
        {
            throw new NotImplementedException();
        }
    }
}
