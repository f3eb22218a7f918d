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

        /// <summary>
        /// The view of a menu node; the caller sets the node's MediaListViewModel as DataContext.
        /// </summary>
        public MediaListView(LeftMenuDetailViewModel menu)
            : this()
        {
        }
    }
}
