namespace TransferUI.Utilities
{
    /// <summary>
    /// The media-list layout.
    /// </summary>
    public enum ViewLayout
    {
        Routine,
        Filter
    }
}
