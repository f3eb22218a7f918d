using TransferUI.View;

namespace TransferUI.Utilities
{
    /// <summary>
    /// Holds the main window, which dialogs use as their owner. It is null until the start chain
    /// sets it.
    /// </summary>
    public class MainViewManager
    {
        private static readonly MainViewManager _instence = new MainViewManager();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static MainViewManager getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// The main window.
        /// </summary>
        public MainWindow MainWindowObject { get; set; }
    }
}
