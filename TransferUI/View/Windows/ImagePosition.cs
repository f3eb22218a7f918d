namespace TransferUI.View.Windows
{
    /// <summary>
    /// Where an ImageSourceModel's picture goes.
    /// </summary>
    public enum ImagePosition
    {
        Bottom
    }
}
