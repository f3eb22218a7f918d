using System;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// The contact-support logic.
    /// </summary>
    public class SupportWindowViewModel : ViewModelBase
    {
        public SupportWindowViewModel()
        {
            throw new NotImplementedException();
        }
    }
}
