using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The restore dialog (RestoreViewModel).
    /// </summary>
    public partial class RestoreWindow : Window
    {
        public RestoreWindow()
        {
            InitializeComponent();
        }
    }
}
