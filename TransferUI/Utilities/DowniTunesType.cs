namespace TransferUI.Utilities
{
    /// <summary>
    /// The state of the media-library application at start-up.
    /// </summary>
    public enum DowniTunesType
    {
        None,
        Phishing,
        NoInstall
    }
}
