using System.Windows;
using System.Windows.Input;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// A message box's text and buttons. OK sets DiaResult to true, Cancel to false; a box closed
    /// any other way keeps false.
    /// </summary>
    public class MessageViewModel : ViewModelBase
    {
        public MessageViewModel(string message, ButtonType buttonType)
        {
            Message = message;
            DiaResult = false;
            CancelVisibility = buttonType == ButtonType.OkCancel ? Visibility.Visible : Visibility.Collapsed;
            // The parameter is the dialog window, which the buttons close.
            OkCommand = new RelayCommand((param) => CloseWith(true, param as Window));
            CancelCommand = new RelayCommand((param) => CloseWith(false, param as Window));
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Whether the Cancel button is shown (ButtonType.OkCancel).
        /// </summary>
        public Visibility CancelVisibility { get; private set; }

        /// <summary>
        /// The answer: true for OK, false otherwise.
        /// </summary>
        public bool? DiaResult { get; private set; }

        /// <summary>
        /// Answers OK and closes the window given as parameter.
        /// </summary>
        public ICommand OkCommand { get; private set; }

        /// <summary>
        /// Answers Cancel and closes the window given as parameter.
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        private void CloseWith(bool result, Window window)
        {
            DiaResult = result;
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
