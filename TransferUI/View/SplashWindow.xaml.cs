using System;
using System.Windows;
using TransferUI.ViewModel;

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

        /// <summary>
        /// The splash is on screen: its view model starts the program.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            SplashWindowViewModel viewModel = this.DataContext as SplashWindowViewModel;
            if (viewModel != null)
            {
                viewModel.StartProgram();
            }
        }
    }
}
