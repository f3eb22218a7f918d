using System.Windows.Input;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// The contact-support logic: the support e-mail and web addresses, each opened through the
    /// shell.
    /// </summary>
    public class SupportWindowViewModel : ViewModelBase
    {
        public SupportWindowViewModel()
        {
            UrlEntity urlEntity = new UrlEntity();
            this.SupportEmail = urlEntity.SupportEmail;
            this.SupportWebUrl = urlEntity.SupportWebUrl;
        }

        /// <summary>
        /// The text above the addresses.
        /// </summary>
        public string TipsText
        {
            get { return LanguageResManager.GetResourceValue("Support_Tips"); }
        }

        /// <summary>
        /// The support e-mail address.
        /// </summary>
        public string SupportEmail { get; private set; }

        /// <summary>
        /// The support web page.
        /// </summary>
        public string SupportWebUrl { get; private set; }

        /// <summary>
        /// Opens the mail client with a message to the support address.
        /// </summary>
        public ICommand SendEmailCommand
        {
            get
            {
                return new RelayCommand((param) => CommonTool.OpenEmailBox());
            }
        }

        /// <summary>
        /// Opens the support web page.
        /// </summary>
        public ICommand OpenWebCommand
        {
            get
            {
                return new RelayCommand((param) => CommonTool.OpenURL_shellMethod(this.SupportWebUrl));
            }
        }
    }
}
