namespace TransferUI.ViewModel
{
    /// <summary>
    /// One voice memo.
    /// </summary>
    public class VoiceMemosDetailViewModel : ViewModelBase
    {
        /// <summary>
        /// The length in seconds.
        /// </summary>
        public double Time { get; set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public long Size { get; set; }
    }
}
