/*
 * Shows the offer to download the media-library application, with text chosen by DowniTunesType
 * from the language resources. The address comes from UrlEntity and is shown in txtUrl. Download
 * opens that address and Close closes the window.
 */
using System.Windows;
using TransferUI.Model.Entity;
using TransferUI.Utilities;

namespace TransferUI.View.Dialog
{
    /// <summary>
    /// Offers to download the media-library application.
    /// </summary>
    public partial class DownloadiTunesView : Window
    {
        public DownloadiTunesView(DowniTunesType type)
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
            // Each DowniTunesType has its own text, under the key "DownloadiTunes_" + its name.
            txtTips.Text = LanguageResManager.GetResourceValue("DownloadiTunes_" + type.ToString());
            txtUrl.Text = new UrlEntity().iTunesDownloadUrl;
            DownloadBtn.Content = LanguageResManager.GetResourceValue("DownloadiTunes_Download");
            CloseBtn.Content = LanguageResManager.GetResourceValue("Dialog_Close");
        }

        private void DownloadBtn_Click(object sender, RoutedEventArgs e)
        {
            // Opens whatever address txtUrl holds, so the value the constructor set is the one
            // opened.
            CommonTool.OpenURL_shellMethod(txtUrl.Text);
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
