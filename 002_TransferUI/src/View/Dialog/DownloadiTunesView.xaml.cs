using System.Windows;
using System.Windows.Controls;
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
        }
    }
}
