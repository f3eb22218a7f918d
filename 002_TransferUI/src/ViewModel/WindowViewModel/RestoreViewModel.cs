using System;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// The restore logic.
    /// </summary>
    public class RestoreViewModel : ViewModelBase
    {
        public RestoreViewModel(RestoreWindow window)
        {
            throw new NotImplementedException();
        }
    }
}
