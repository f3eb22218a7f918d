using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// A device's installed apps (ApplicationViewModel).
    /// </summary>
    public partial class ApplicationView : UserControl
    {
        public ApplicationView()
        {
            InitializeComponent();
        }
    }
}
