using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// The per-device caches: identity to menu title (or "setting") to page view model, and
    /// identity to menu nodes.
    /// </summary>
    public class DeviceViewModel
    {
        private static readonly DeviceViewModel _instence = new DeviceViewModel();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static DeviceViewModel getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// Identity to menu title (or "setting") to page view model.
        /// </summary>
        public Dictionary<string, Dictionary<string, ViewModelBase>> DictionaryDeviceControl { get; set; }

        /// <summary>
        /// Identity to menu nodes; null until the first menu is built.
        /// </summary>
        public Dictionary<string, ObservableCollection<LeftMenuDetailViewModel>> DictionaryLeftMenu { get; set; }

        /// <summary>
        /// The main window's view model.
        /// </summary>
        public MainWindowViewModel MainWindowViewModel { get; set; }
    }
}
