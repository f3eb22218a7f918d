namespace TransferUI.Entity.Wizard
{
    /// <summary>
    /// The wizard page shown next, each one of FinishViewModel's pages.
    /// </summary>
    public enum WinzardStep
    {
        TransTypeView,
        DeviceSelect,
        MediaTypeView,
        PlayListView,
        FolderSelect,
        ExportProgress
    }
}
