/*
 * Once loaded, this control passes itself to its SelectTransTypeViewModel, so the view model can
 * reach the view.
 */
using System.Windows;
using System.Windows.Controls;
using TransferUI.ViewModel.WizardViewModel;

namespace TransferUI.View.Wizard
{
    /// <summary>
    /// SelectTransTypeContent.xaml 的交互逻辑
    /// </summary>
    public partial class SelectTransTypeContent : UserControl
    {
        public SelectTransTypeContent()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SelectTransTypeViewModel model = DataContext as SelectTransTypeViewModel;
            // If the DataContext is missing or of another type, nothing is assigned; a repeated
            // Loaded event just stores the same instance again.
            if (model != null)
            {
                model._selectTransTypeContent = this;
            }
        }
    }
}
