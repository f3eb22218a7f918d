namespace TransferUI.Utilities
{
    /// <summary>
    /// What the information window shows.
    /// </summary>
    public enum InformationType
    {
        upgrade
    }
}
