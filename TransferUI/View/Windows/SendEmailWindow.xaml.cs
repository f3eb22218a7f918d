using System.Windows;
using TransferUI.Utilities;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The feedback e-mail dialog (SendEmailViewModel). DevicePanel lists the devices.
    /// </summary>
    public partial class SendEmailWindow : Window
    {
        public SendEmailWindow()
        {
            InitializeComponent();
            this.Title = CommonTool.SetWindowTitle();
        }
    }
}
