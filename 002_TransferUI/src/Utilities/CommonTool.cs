using System;

namespace TransferUI.Utilities
{
    /// <summary>
    /// UI helpers: the window title and icon, opening a URL or the mail client, a message box.
    /// </summary>
    public static class CommonTool
    {
        /// <summary>
        /// The title of the product's windows.
        /// </summary>
        public static string SetWindowTitle()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The path of the window icon.
        /// </summary>
        public static string LoadWindowIcon()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens a URL through the shell.
        /// </summary>
        public static void OpenURL_shellMethod(string url)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens the mail client with a message to the support address.
        /// </summary>
        public static void OpenEmailBox()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// True when the text holds any of \ / : . * ? " &lt; &gt; |.
        /// </summary>
        public static bool CheckSpecialChar(string text)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows a message.
        /// </summary>
        public static void NoSelectMessage(string message)
        {
            throw new NotImplementedException();
        }
    }
}
