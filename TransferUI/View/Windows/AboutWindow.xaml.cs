/*
 * Runs the About dialog. The constructor sets the title and adjusts the text panel margin for the
 * current app name, and Loaded fills in the version, release time, support email and home address.
 * The header and buttons handle dragging, closing and minimizing, and the link handlers open the
 * matching addresses. The drop shadow on MainPanel switches between a wider blur when the window
 * is active and a narrower one when it is not.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using TransferUI.ViewModel;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// AboutWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            string title = CommonTool.SetWindowTitle();
            this.lblTitle.Content = title;
            this.Title = title;
            var swInfo = ToolsHelper.RegisterInfo.SoftwareInfo.getInstence();
            // Only two app-name values change the margin; for any other app, the margin set in the
            // XAML stays.
            if (swInfo.ProgramBaseInfo.AppName == ToolsHelper.RegisterInfo.AppNameEnum.ManualybeWithoutCover)
            {
                textPanel.Margin = new Thickness(40, 0, 0, 0);
            }
            else if (swInfo.ProgramBaseInfo.AppName == ToolsHelper.RegisterInfo.AppNameEnum.MoZiWithoutCover)
            {
                textPanel.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// A new effect is built on each call. Blur 5 here, against 8 on activation, makes the
        /// inactive window's shadow look fainter, and a depth of 0 keeps the shadow even on all
        /// sides.
        /// </summary>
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
            // Minimizes the owner, not this dialog, and an owned window goes down with its owner.
            // Owner must be set before the dialog is shown, or this throws NullReferenceException.
            this.Owner.WindowState = WindowState.Minimized;
        }

        private void HeadStackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var swinfo = ToolsHelper.RegisterInfo.SoftwareInfo.getInstence();

            txtVersion.Text = " " + swinfo.ProgramBaseInfo.AppVersion;
            txtReleaseDate.Text = " " + swinfo.ReleaseTime;
            txtEmail.Text = new UrlEntity().SupportEmail;
            txtHome.Text = LanguageResManager.GetResourceValue("About_Home_Url");
        }

        private void txtEmail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only for one particular app name combined with the ja-JP culture does the link open
            // a support web page instead of the email client. The return keeps that case from also
            // opening the email box.
            if (ToolsHelper.RegisterInfo.SoftwareInfo.getInstence().ProgramBaseInfo.AppName.ToString() == "AnyTrans"
                && LanguageResManager.Culture == "ja-JP")
            {
                //AppName == AnyTrans && LanguageResManager.Culture == ja-JP  的时候 反馈功能跳转网页
                try
                {
                    // Both the resource read and the shell open sit inside the try, so any
                    // exception is swallowed and the click does nothing. An empty address is
                    // skipped without trying to open it.
                    string feedBackUrl = LanguageResManager.GetResourceValue("Support_WebPage_Url");
                    if (!string.IsNullOrEmpty(feedBackUrl))
                    {
                        CommonTool.OpenURL_shellMethod(feedBackUrl);
                    }
                }
                catch (Exception)
                {
                }
                return;
            }
            CommonTool.OpenEmailBox();
        }

        private void txtHome_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Reads the same resource that Loaded displays, so the opened address matches the
                // shown text; errors are ignored as in the email handler.
                string homeurl = LanguageResManager.GetResourceValue("About_Home_Url");
                if (!string.IsNullOrEmpty(homeurl))
                {
                    CommonTool.OpenURL_shellMethod(homeurl);
                }
            }
            catch (Exception)
            {
            }
        }


    }
}
