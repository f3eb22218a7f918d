namespace TransferUI.Utilities
{
    /// <summary>
    /// Where the export wizard was opened: a device tab or the library tab.
    /// </summary>
    public enum iWizardOpenSource
    {
        iPodOpen,
        iTunesOpen
    }
}
