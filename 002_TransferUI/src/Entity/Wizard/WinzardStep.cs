namespace TransferUI.Entity.Wizard
{
    /// <summary>
    /// The wizard page shown next.
    /// </summary>
    public enum WinzardStep
    {
        TransTypeView,
        DeviceSelect
    }
}
