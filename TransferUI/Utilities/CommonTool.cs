using System;
using System.Diagnostics;
using ToolsHelper.RegisterInfo;
using ToolsHelper.SysLog;
using TransferUI.Model.Entity;
using TransferUI.View.Dialog;
using TransferUI.ViewModel.ShareViewModel;

namespace TransferUI.Utilities
{
    /// <summary>
    /// UI helpers: the window title and icon, opening a URL or the mail client, a message box.
    /// </summary>
    public static class CommonTool
    {
        /// <summary>
        /// The characters a name may not hold.
        /// </summary>
        private static readonly char[] SpecialChars = { '\\', '/', ':', '.', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// The title of the product's windows: the product name and version.
        /// </summary>
        public static string SetWindowTitle()
        {
            SoftwareInfo info = SoftwareInfo.getInstence();
            return string.Format("{0} {1}", info.ProductName, info.ProgramBaseInfo.AppVersion);
        }

        /// <summary>
        /// The pack URI of the window icon.
        /// </summary>
        public static string LoadWindowIcon()
        {
            return "pack://application:,,,/Resources/Image/Common/app-icon.png";
        }

        /// <summary>
        /// Opens a URL through the shell (the default browser).
        /// </summary>
        public static void OpenURL_shellMethod(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
        }

        /// <summary>
        /// Opens the mail client with a message to the support address.
        /// </summary>
        public static void OpenEmailBox()
        {
            OpenURL_shellMethod("mailto:" + new UrlEntity().SupportEmail);
        }

        /// <summary>
        /// True when the text holds any of \ / : . * ? " &lt; &gt; |.
        /// </summary>
        public static bool CheckSpecialChar(string text)
        {
            return !string.IsNullOrEmpty(text) && text.IndexOfAny(SpecialChars) >= 0;
        }

        /// <summary>
        /// Shows a message with an OK button, owned by the main window.
        /// </summary>
        public static void NoSelectMessage(string message)
        {
            MessageView messageView = new MessageView();
            messageView.DataContext = new MessageViewModel(message, ButtonType.Ok);
            messageView.Owner = MainViewManager.getInstence().MainWindowObject;
            messageView.ShowDialog();
        }
    }
}
