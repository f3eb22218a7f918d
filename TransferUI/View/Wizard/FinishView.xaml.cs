using System.Windows.Controls;

namespace TransferUI.View.Wizard
{
    /// <summary>
    /// The transfer pages (FinishViewModel): the steps, the current page and the wizard's buttons.
    /// </summary>
    public partial class FinishView : UserControl
    {
        public FinishView()
        {
            InitializeComponent();
        }
    }
}
