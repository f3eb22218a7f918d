/*
 * Hosts the wizard's export-destination choice; each wizard-aware constructor builds a
 * SelectExportViewModel, binds it as DataContext and gives it a back-reference to this view before
 * InitializeComponent runs.
 */
using System.Windows;
using System.Windows.Controls;
using TransferUI.ViewModel.WizardViewModel;
using TransferUI.ViewModel;

namespace TransferUI.View.Wizard
{
    /// <summary>
    /// SelectExportView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectExportView : UserControl
    {
        /// <summary>
        /// The field initializer runs for every constructor, so the wizard constructors create a
        /// default view model that they then replace; the parameterless constructor keeps it but
        /// never sets it as DataContext.
        /// </summary>
        SelectExportViewModel _selectExportViewModel = new SelectExportViewModel(); 
        public SelectExportView()
        {
            InitializeComponent();            
        }
        public SelectExportView(WizardViewModel wizardvm,TransferUI.Utilities.iWizardOpenSource iWizardOpen)
        {
             _selectExportViewModel = new SelectExportViewModel(wizardvm, iWizardOpen); 
            this.DataContext = _selectExportViewModel;
            _selectExportViewModel._selectExportObj = this;
            InitializeComponent();            
        }
        public SelectExportView(WizardViewModel wizardvm, bool isiTunesWizard,TransferUI.Utilities.iWizardOpenSource iWizardOpen)
        {
            _selectExportViewModel = new SelectExportViewModel(wizardvm, isiTunesWizard, iWizardOpen); 
            this.DataContext = _selectExportViewModel;
            _selectExportViewModel._selectExportObj = this;
            InitializeComponent();            
        }
    }
}
