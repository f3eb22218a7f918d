using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// A device's playlists (PlayListViewModel).
    /// </summary>
    public partial class PlayListView : UserControl
    {
        public PlayListView()
        {
            InitializeComponent();
        }
    }
}
