using System.Windows.Controls;

namespace TransferUI.Controls
{
    /// <summary>
    /// A button drawn by its Style.
    /// </summary>
    public class ImageButton : Button
    {
    }
}
