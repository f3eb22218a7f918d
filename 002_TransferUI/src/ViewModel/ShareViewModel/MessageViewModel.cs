using System;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// A message box's text and buttons. OK sets DiaResult to true, Cancel to false.
    /// </summary>
    public class MessageViewModel : ViewModelBase
    {
        public MessageViewModel(string message, ButtonType buttonType)
        {
            throw new NotImplementedException();
        }

        public bool? DiaResult { get; private set; }
    }
}
