using System;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// The upgrade offer.
    /// </summary>
    public class InformationViewModel : ViewModelBase
    {
        public InformationViewModel(InformationWindow window, InformationType type)
        {
            throw new NotImplementedException();
        }
    }
}
