/*
 * Only loads the window's markup in its constructor and, unlike the other dialog windows, sets no
 * title here.
 */
using System.Windows;
using System.Windows.Controls;

namespace TransferUI.View.Windows
{
    /// <summary>
    /// The playlist-name dialog (AddOrEditWindowViewModel).
    /// </summary>
    public partial class AddOrEditWindow : Window
    {
        public AddOrEditWindow()
        {
            InitializeComponent();
        }
    }
}
