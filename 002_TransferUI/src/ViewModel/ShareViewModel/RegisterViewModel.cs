using System;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// The logic of the register window: a licence key checked by the licence server.
    /// </summary>
    public class RegisterViewModel : ViewModelBase
    {
        public RegisterViewModel(RegisterWindow window)
        {
            throw new NotImplementedException();
        }
    }
}
