namespace TransferUI.Utilities
{
    /// <summary>
    /// The left-menu node kinds, in menu order. Each name is also the text key of the node's title.
    /// </summary>
    public enum LeftTreeNodesEnum
    {
        Category_Summary,
        Category_Playlist,
        Category_Music,
        Category_Movies,
        Category_TVShow,
        Category_MusicVideo,
        Category_PodCasts,
        Category_iTunesU,
        Category_Applications,
        Category_iBooks,
        Category_Photos,
        Category_Audiobook,
        Category_Ringtone,
        Category_VoiceMemos,
        Category_FileSystem,
        Category_Storage
    }
}
