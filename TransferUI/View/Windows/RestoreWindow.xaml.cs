/*
 * InitializeComponent runs first and the shared CommonTool title is assigned after it, overriding
 * any title the markup gives.
 */
using System.Windows;
using TransferUI.Utilities;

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
            this.Title = CommonTool.SetWindowTitle();
        }
    }
}
