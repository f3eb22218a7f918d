using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TransferUI.DataAccess;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The playlist page: one ticked row per playlist of the source; a row's Id is the playlist's
    /// position in the source.
    /// </summary>
    public class SelectPlayListViewModel : ViewModelBase
    {
        public SelectPlayListViewModel()
        {
            PlayLists = new ObservableCollection<WizardPlayListViewModel>();
        }

        public ObservableCollection<WizardPlayListViewModel> PlayLists { get; private set; }

        /// <summary>
        /// Fills the rows from the source's playlists, all ticked.
        /// </summary>
        public void InitData(List<ExportPlaylist> playlists)
        {
            PlayLists.Clear();
            for (int i = 0; i < playlists.Count; i++)
            {
                PlayLists.Add(new WizardPlayListViewModel { Id = i, Name = playlists[i].Name, IsCheck = true, PlayListMediaCount = string.Format("({0})", playlists[i].Tracks.Count) });
            }
        }

        /// <summary>
        /// The source's playlists whose rows are ticked.
        /// </summary>
        public List<ExportPlaylist> ChosenPlaylists(List<ExportPlaylist> playlists)
        {
            return PlayLists.Where(p => p.IsCheck).Select(p => playlists[(int)p.Id]).ToList();
        }
    }
}
