using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.View.Dialog
{
    /// <summary>
    /// A modal message box (MessageViewModel).
    /// </summary>
    public partial class MessageView : Window
    {
        public MessageView()
            : this(false)
        {
        }

        /// <summary>
        /// With offerFullVersion true the box offers the full version: its OK button downloads it (the caller
        /// opens the download page when DiaResult is true).
        /// </summary>
        public MessageView(bool offerFullVersion)
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
            OkBtn.Content = LanguageResManager.GetResourceValue(offerFullVersion ? "MessageView_Button_Download" : "MessageView_Button_Ok");
            CancelBtn.Content = LanguageResManager.GetResourceValue("MessageView_Button_Cancel");
        }
    }
}
