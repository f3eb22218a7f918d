/*
 * Builds the window from its markup, then applies CommonTool's common title, which wins over a
 * title set in the markup.
 */
using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The contact-support dialog (SupportWindowViewModel).
    /// </summary>
    public partial class SupportWindow : Window
    {
        public SupportWindow()
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
        }
    }
}
