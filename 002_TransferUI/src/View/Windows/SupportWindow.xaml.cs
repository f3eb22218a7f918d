using System.Windows;
using System.Windows.Controls;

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
        }
    }
}
