using System.Windows;
using System.Windows.Controls;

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
        }
    }
}
