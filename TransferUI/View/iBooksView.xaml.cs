using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// The books page (MediaListViewModel).
    /// </summary>
    public partial class iBooksView : UserControl
    {
        public iBooksView()
        {
            InitializeComponent();
        }
    }
}
