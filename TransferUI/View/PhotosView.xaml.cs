using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// A device's photo albums (PhotosViewModel).
    /// </summary>
    public partial class PhotosView : UserControl
    {
        public PhotosView()
        {
            InitializeComponent();
        }
    }
}
