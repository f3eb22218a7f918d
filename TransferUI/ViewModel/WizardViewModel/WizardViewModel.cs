using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The export wizard. Pages[0] is SelectExportViewModel and Pages[1] FinishViewModel.
    /// </summary>
    public class WizardViewModel : ViewModelBase
    {
        /// <summary>
        /// The window showing this wizard.
        /// </summary>
        private WizardWindow _wizardWindow;

        /// <summary>
        /// The choice of target, for a device or (hiding the library target) for the library, and
        /// the transfer pages, built at once so that MainWindowViewModel can reach the device page.
        /// </summary>
        public WizardViewModel(iWizardOpenSource source)
        {
            bool isiTunesLib = source != iWizardOpenSource.iPodOpen;
            SelectExportViewModel selectExport = isiTunesLib ? new SelectExportViewModel(this, true, source) : new SelectExportViewModel(this, source);
            FinishViewModel finish = new FinishViewModel(this);
            Pages = new List<ViewModelBase> { selectExport, finish };
            finish.CreatePages(isiTunesLib);
            SelectDeviceViewModel devices = (SelectDeviceViewModel)finish.Pages[4];
            devices.GetDevicesList();
            selectExport.ToDeviceIsEnabled = devices.Devices.Count > 0;
            selectExport.SetToDevicesButton();
            CurrentView = selectExport;
        }

        /// <summary>
        /// Opens the wizard, owned by the main window, exporting from a device (its identity) or
        /// from the library. An open wizard is closed first, as the wizard's state is shared.
        /// </summary>
        public static void ShowWizard(iWizardOpenSource source, string deviceIdentity)
        {
            Window mainWindow = MainViewManager.getInstence().MainWindowObject;
            foreach (WizardWindow open in mainWindow.OwnedWindows.OfType<WizardWindow>().ToList())
            {
                open.Close();
            }
            WinzardStepManager.getInstence().DeviceIdentity = source == iWizardOpenSource.iPodOpen ? deviceIdentity : null;
            WizardViewModel wizardvm = new WizardViewModel(source);
            WizardWindow window = new WizardWindow();
            wizardvm._wizardWindow = window;
            window.DataContext = wizardvm;
            window.Owner = mainWindow;
            window.Show();
        }

        public List<ViewModelBase> Pages { get; private set; }

        private ViewModelBase _currentView;
        public ViewModelBase CurrentView
        {
            get { return _currentView; }
            set { _currentView = value; OnPropertyChanged("CurrentView"); }
        }

        /// <summary>
        /// Closes the wizard's window.
        /// </summary>
        public void CloseWizard()
        {
            _wizardWindow.Close();
        }
    }
}
