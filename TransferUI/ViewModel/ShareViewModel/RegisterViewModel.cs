using System.Windows.Input;
using ToolsHelper.LicenseKeyHelper;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// The logic of the register window: a licence key checked by the licence server.
    /// </summary>
    public class RegisterViewModel : ViewModelBase
    {
        private RegisterWindow _window;

        public RegisterViewModel(RegisterWindow window)
        {
            _window = window;
        }

        /// <summary>
        /// The label of the key box.
        /// </summary>
        public string KeyText
        {
            get { return LanguageResManager.GetResourceValue("Register_Key_Text"); }
        }

        /// <summary>
        /// The caption of the register button.
        /// </summary>
        public string RegisterText
        {
            get { return LanguageResManager.GetResourceValue("Register_Button"); }
        }

        /// <summary>
        /// The caption of the cancel button.
        /// </summary>
        public string CancelText
        {
            get { return LanguageResManager.GetResourceValue("Dialog_Cancel"); }
        }

        private string _licenseKey;

        /// <summary>
        /// The key the user types.
        /// </summary>
        public string LicenseKey
        {
            get { return _licenseKey; }
            set { _licenseKey = value; OnPropertyChanged("LicenseKey"); }
        }

        private string _msgText;

        /// <summary>
        /// The licence server's refusal, once a key has been refused.
        /// </summary>
        public string MsgText
        {
            get { return _msgText; }
            set { _msgText = value; OnPropertyChanged("MsgText"); }
        }

        /// <summary>
        /// Asks the licence server about the key: an accepted key closes the window, a refused one
        /// is reported and the program stays unregistered.
        /// </summary>
        public ICommand RegisterCommand
        {
            get
            {
                return new RelayCommand((param) => Register());
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((param) => _window.Close());
            }
        }

        private void Register()
        {
            if (LicenseKeyChecker.CheckKey(this.LicenseKey))
            {
                _window.Close();
            }
            else
            {
                this.MsgText = LanguageResManager.GetResourceValue("Register_Key_Refused");
            }
        }
    }
}
