using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// The filter layout of a MediaListViewModel.
    /// </summary>
    public partial class FilterMediaView : UserControl
    {
        public FilterMediaView()
        {
            InitializeComponent();
        }
    }
}
