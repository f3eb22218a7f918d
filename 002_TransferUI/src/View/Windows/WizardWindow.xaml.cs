using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The export wizard (WizardViewModel).
    /// </summary>
    public partial class WizardWindow : Window
    {
        public WizardWindow()
        {
            InitializeComponent();
        }
    }
}
