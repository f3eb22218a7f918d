namespace TransferUI.ViewModel
{
    /// <summary>
    /// One app.
    /// </summary>
    public class ApplicationDetailViewModel : ViewModelBase
    {
        public string AppName { get; set; }
    }
}
