using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// The library page (iTunesLibViewModel).
    /// </summary>
    public partial class iTunesLibView : UserControl
    {
        public iTunesLibView()
        {
            InitializeComponent();
        }
    }
}
