namespace TransferUI.Entity.Wizard
{
    /// <summary>
    /// The export target chosen on the wizard's first page.
    /// </summary>
    public enum WinzardType
    {
        iTunes_Library,
        PC_Folder,
        Other_Device
    }
}
