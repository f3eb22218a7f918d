namespace TransferUI.Utilities
{
    /// <summary>
    /// The buttons of a message box.
    /// </summary>
    public enum ButtonType
    {
        Ok,
        OkCancel
    }
}
