using System;
using TransferUI.View;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// Drives the splash window, then starts the program.
    /// </summary>
    public class SplashWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// The splash window this model drives.
        /// </summary>
        public SplashWindow SplashWindow { get; set; }
    }
}
