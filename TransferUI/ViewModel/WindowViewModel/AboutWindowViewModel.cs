namespace TransferUI.ViewModel.WindowViewModel
{
    /// <summary>
    /// The DataContext of the About window, which fills its own texts.
    /// </summary>
    public class AboutWindowViewModel : ViewModelBase
    {
    }
}
