using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TransferUI.DataAccess;
using TransferUI.Utilities;

namespace TransferUI.ViewModel.WizardViewModel
{
    /// <summary>
    /// The media-type page: the source's media types, artists and albums, shown by MediaTypeContent.
    /// The artist and album lists start with an IsAllSelect row that lets every value pass.
    /// </summary>
    public class SelectMediaTypeViewModel : ViewModelBase
    {
        private FinishViewModel _finishvm;

        public SelectMediaTypeViewModel(FinishViewModel finishvm)
        {
            _finishvm = finishvm;
            MediaTypes = new ObservableCollection<FilterListDataViewModel>();
            Artists = new ObservableCollection<FilterListDataViewModel>();
            Albums = new ObservableCollection<FilterListDataViewModel>();
        }

        /// <summary>
        /// One row per menu category that holds tracks; Key is the category's name.
        /// </summary>
        public ObservableCollection<FilterListDataViewModel> MediaTypes { get; private set; }

        public ObservableCollection<FilterListDataViewModel> Artists { get; private set; }

        public ObservableCollection<FilterListDataViewModel> Albums { get; private set; }

        public string ArtistsText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_MediaType_Artists"); }
        }

        public string AlbumsText
        {
            get { return LanguageResManager.GetResourceValue("iWizard_MediaType_Albums"); }
        }

        /// <summary>
        /// True when each list has a ticked row.
        /// </summary>
        public bool HasChoice
        {
            get { return MediaTypes.Any(m => m.IsSelected) && Artists.Any(m => m.IsSelected) && Albums.Any(m => m.IsSelected); }
        }

        /// <summary>
        /// Fills the lists from the source's tracks: every media type ticked, and the artist and
        /// album lists with their IsAllSelect row ticked.
        /// </summary>
        public void InitData(List<ExportTrack> tracks)
        {
            Fill(MediaTypes, tracks.Select(t => t.Category).Distinct().OrderBy(c => c).Select(c => new FilterListDataViewModel { Key = c.ToString(), DisplayValue = LanguageResManager.GetResourceValue(c.ToString()), IsSelected = true }));
            Fill(Artists, FilterRows(tracks.Select(t => t.Artist)));
            Fill(Albums, FilterRows(tracks.Select(t => t.Album)));
        }

        /// <summary>
        /// The tracks of a ticked media type whose artist and album pass their lists.
        /// </summary>
        public List<ExportTrack> ChosenTracks(List<ExportTrack> tracks)
        {
            HashSet<string> types = new HashSet<string>(MediaTypes.Where(m => m.IsSelected).Select(m => m.Key));
            return tracks.Where(t => types.Contains(t.Category.ToString()) && Passes(Artists, t.Artist) && Passes(Albums, t.Album)).ToList();
        }

        private static bool Passes(IEnumerable<FilterListDataViewModel> rows, string value)
        {
            return rows.Any(r => r.IsSelected && (r.IsAllSelect || r.Key == (value ?? "")));
        }

        /// <summary>
        /// The IsAllSelect row, ticked, then one row per distinct value; an empty value shows as
        /// unknown.
        /// </summary>
        private static IEnumerable<FilterListDataViewModel> FilterRows(IEnumerable<string> values)
        {
            List<FilterListDataViewModel> rows = new List<FilterListDataViewModel>();
            rows.Add(new FilterListDataViewModel { IsAllSelect = true, Key = "", DisplayValue = LanguageResManager.GetResourceValue("iWizard_MediaType_All"), IsSelected = true });
            foreach (string value in values.Select(v => v ?? "").Distinct().OrderBy(v => v))
            {
                rows.Add(new FilterListDataViewModel { Key = value, DisplayValue = value.Length > 0 ? value : LanguageResManager.GetResourceValue("iWizard_MediaType_Unknown") });
            }
            return rows;
        }

        private void Fill(ObservableCollection<FilterListDataViewModel> list, IEnumerable<FilterListDataViewModel> rows)
        {
            list.Clear();
            foreach (FilterListDataViewModel row in rows)
            {
                row.PropertyChanged += Row_PropertyChanged;
                list.Add(row);
            }
        }

        private void Row_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                _finishvm.ShowMenuCrumbsAndButton();
            }
        }
    }
}
