using System.Windows;
using System.Windows.Controls;

namespace TransferUI.Controls
{
    /// <summary>
    /// One tab header, showing its TabHeaderViewModel.
    /// </summary>
    public partial class TabButtonControl : UserControl
    {
        public TabButtonControl()
        {
            InitializeComponent();
        }
    }
}
