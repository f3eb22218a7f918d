using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// A device's settings (SettingViewModel).
    /// </summary>
    public partial class SettingView : UserControl
    {
        public SettingView()
        {
            InitializeComponent();
        }
    }
}
