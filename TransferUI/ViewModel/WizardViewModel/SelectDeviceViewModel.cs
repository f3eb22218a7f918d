using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The target-device page.
    /// </summary>
    public class SelectDeviceViewModel : ViewModelBase
    {
        private FinishViewModel _finishvm;

        public SelectDeviceViewModel(FinishViewModel finishvm)
        {
            _finishvm = finishvm;
            Devices = new ObservableCollection<FilterListDataViewModel>();
        }

        /// <summary>
        /// One row per target device: DisplayValue is its name, Key its identity.
        /// </summary>
        public ObservableCollection<FilterListDataViewModel> Devices { get; private set; }

        public string DeviceText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_Device_Title"); }
        }

        /// <summary>
        /// The identity of the chosen device, or null.
        /// </summary>
        public string SelectedIdentity
        {
            get { return Devices.Where(d => d.IsSelected).Select(d => d.Key).FirstOrDefault(); }
        }

        /// <summary>
        /// Rebuilds the list of target devices from the current tabs: each loaded device tab other
        /// than the wizard's source. The chosen device stays chosen while its tab is there.
        /// </summary>
        public void GetDevicesList()
        {
            string selected = SelectedIdentity;
            string source = WinzardStepManager.getInstence().DeviceIdentity;
            Devices.Clear();
            foreach (TabHeaderViewModel tab in DeviceViewModel.getInstence().MainWindowViewModel.TabButtonControlList.Where(t => !t.IsiTunesLib && !t.IsNoConnect && t.IsTabEnabled && t.DeviceIdentity != source))
            {
                FilterListDataViewModel row = new FilterListDataViewModel { DisplayValue = tab.DeviceName, Key = tab.DeviceIdentity, IsSelected = tab.DeviceIdentity == selected };
                row.PropertyChanged += Row_PropertyChanged;
                Devices.Add(row);
            }
            _finishvm.ShowMenuCrumbsAndButton();
        }

        private void Row_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                _finishvm.ShowMenuCrumbsAndButton();
            }
        }
    }
}
