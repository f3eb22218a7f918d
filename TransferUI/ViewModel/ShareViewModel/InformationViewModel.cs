using System.Windows.Input;
using ToolsHelper.RegisterInfo;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.ShareViewModel
{
    /// <summary>
    /// The upgrade offer: its text and the address to get the full version.
    /// </summary>
    public class InformationViewModel : ViewModelBase
    {
        private InformationWindow _window;

        public InformationViewModel(InformationWindow window, InformationType type)
        {
            _window = window;
            // Each InformationType has its own text, under the key "Information_" + its name.
            this.InformationText = string.Format(LanguageResManager.GetResourceValue("Information_" + type.ToString()),
                SoftwareInfo.getInstence().ProductName);
            this.DownFullVersionUrl = new UrlEntity().DownFullVersionUrl;
        }

        /// <summary>
        /// The offer.
        /// </summary>
        public string InformationText { get; private set; }

        /// <summary>
        /// Where the full version is downloaded.
        /// </summary>
        public string DownFullVersionUrl { get; private set; }

        /// <summary>
        /// The caption of the button that opens DownFullVersionUrl.
        /// </summary>
        public string GetFullVersionText
        {
            get { return LanguageResManager.GetResourceValue("Information_Get_Full_Version"); }
        }

        /// <summary>
        /// The caption of the close button.
        /// </summary>
        public string CloseText
        {
            get { return LanguageResManager.GetResourceValue("Dialog_Close"); }
        }

        /// <summary>
        /// Opens the address of the full version.
        /// </summary>
        public ICommand GetFullVersionCommand
        {
            get
            {
                return new RelayCommand((param) => CommonTool.OpenURL_shellMethod(this.DownFullVersionUrl));
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand((param) => _window.Close());
            }
        }
    }
}
