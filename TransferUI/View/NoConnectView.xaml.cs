using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// The no-device page (NoConnectViewModel).
    /// </summary>
    public partial class NoConnectView : UserControl
    {
        public NoConnectView()
        {
            InitializeComponent();
        }
    }
}
