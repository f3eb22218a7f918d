using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The export wizard (WizardViewModel): it shows the view model's CurrentView.
    /// </summary>
    public partial class WizardWindow : Window
    {
        public WizardWindow()
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
        }
    }
}
