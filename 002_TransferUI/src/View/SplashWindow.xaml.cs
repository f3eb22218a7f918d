using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// The start-up splash; SplashWindowViewModel drives it.
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
        }
    }
}
