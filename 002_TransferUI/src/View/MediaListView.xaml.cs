using System.Windows;
using System.Windows.Controls;
using TransferUI.ViewModel;

namespace TransferUI.View
{
    /// <summary>
    /// A category's tracks in the routine layout (MediaListViewModel).
    /// </summary>
    public partial class MediaListView : UserControl
    {
        public MediaListView()
        {
            InitializeComponent();
        }

        public MediaListView(LeftMenuDetailViewModel menu)
        {
            InitializeComponent();
            Menu = menu;
        }

        /// <summary>
        /// The menu node the view was made for, or null.
        /// </summary>
        public LeftMenuDetailViewModel Menu { get; private set; }
    }
}
