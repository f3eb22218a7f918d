/*
 * Provides the chrome of the registration window. The constructor sets the label and the window
 * title from the shared title helper, the header drags the window, and the buttons close it or
 * minimize its owner. The shadow on MainPanel narrows from blur 8 to blur 5 when the window loses
 * focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using TransferUI.Utilities;
using TransferUI.ViewModel;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// Register.xaml 的交互逻辑
    /// </summary>
    public partial class RegisterWindow : Window
    {
        public RegisterWindow()
        {
            InitializeComponent();
            string title = CommonTool.SetWindowTitle();
            this.lblTitle.Content = title;
            this.Title = title;
        }

        private void Window_Deactivated(object sender, System.EventArgs e)
        {
            DropShadowEffect dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.Color = Colors.Black;
            dropShadowEffect.BlurRadius = 5;
            dropShadowEffect.ShadowDepth = 0;
            this.MainPanel.Effect = dropShadowEffect;
        }

        private void Window_Activated(object sender, System.EventArgs e)
        {
            DropShadowEffect dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.Color = Colors.Black;
            dropShadowEffect.BlurRadius = 8;
            dropShadowEffect.ShadowDepth = 0;
            this.MainPanel.Effect = dropShadowEffect;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MinBtn_Click(object sender, RoutedEventArgs e)
        {
            // Minimizes the owner window rather than this one; if no Owner is set, this throws
            // NullReferenceException.
            this.Owner.WindowState = WindowState.Minimized;
        }

        private void HeadStackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held down, which the MouseLeftButtonDown event
            // ensures.
            this.DragMove();
        }

    }
}
