/*
 * Loads the window's markup and then sets the shared title from CommonTool, so the code's title
 * replaces any set in markup.
 */
using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The upgrade offer (InformationViewModel).
    /// </summary>
    public partial class InformationWindow : Window
    {
        public InformationWindow()
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
        }
    }
}
