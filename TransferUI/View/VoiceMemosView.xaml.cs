using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View
{
    /// <summary>
    /// A device's voice memos (VoiceMemosViewModel).
    /// </summary>
    public partial class VoiceMemosView : UserControl
    {
        public VoiceMemosView()
        {
            InitializeComponent();
        }
    }
}
