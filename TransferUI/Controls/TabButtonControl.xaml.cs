using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TransferUI.ViewModel;

namespace TransferUI.Controls
{
    /// <summary>
    /// One tab header, showing its TabHeaderViewModel. A click selects the tab; the close button
    /// asks the main window to close it.
    /// </summary>
    public partial class TabButtonControl : UserControl
    {
        public TabButtonControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects the tab and paints it selected, as SetTabSelect does (the border is disabled
        /// while the tab is not enabled).
        /// </summary>
        private void tabBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TabHeaderViewModel viewModel = this.DataContext as TabHeaderViewModel;
            if (viewModel != null)
            {
                tabBorder.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Image/Common/tab-sel.png")));
                viewModel.IsSelectTab = true;
            }
        }
    }
}
