namespace TransferUI.ViewModel
{
    /// <summary>
    /// One photo album.
    /// </summary>
    public class PhotosDetailViewModel : ViewModelBase
    {
        public string AlbumName { get; set; }
    }
}
