using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The feedback e-mail dialog (SendEmailViewModel).
    /// </summary>
    public partial class SendEmailWindow : Window
    {
        public SendEmailWindow()
        {
            InitializeComponent();
        }
    }
}
