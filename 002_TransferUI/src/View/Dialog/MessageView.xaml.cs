using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View.Dialog
{
    /// <summary>
    /// A modal message box (MessageViewModel).
    /// </summary>
    public partial class MessageView : Window
    {
        public MessageView()
        {
            InitializeComponent();
        }

        public MessageView(bool flag)
        {
            InitializeComponent();
        }
    }
}
