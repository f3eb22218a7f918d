using ImobiePodLib.Parsers.iTunesDB;
using System.Windows;
using System.Windows.Media;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// View model for one playlist row in the wizard. Notifying setters raise the change event on
    /// every assignment, even when the value is unchanged.
    /// </summary>
    public class WizardPlayListViewModel : ViewModelBase
    {
        private long _id;
        /// <summary>
        /// Id and the other properties that never call OnPropertyChanged don't notify the view. Set
        /// them before binding, because later changes won't show.
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _isCheck;
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                _isCheck = value;
                this.OnPropertyChanged("IsCheck");
            }
        }


        private Visibility _playIconVisibility;
        public Visibility PlayIconVisibility
        {
            get { return _playIconVisibility; }
            set
            {
                _playIconVisibility = value;
                this.OnPropertyChanged("PlayIconVisibility");
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Selecting also ticks or unticks the row, so IsCheck always follows IsSelected,
                // and IsCheck's notification fires first. Setting IsCheck alone leaves IsSelected
                // unchanged.
                this.IsCheck = _isSelected;
                this.OnPropertyChanged("IsSelected");
            }
        }


        private ImageSource _playlistIcon;
        public ImageSource PlaylistIcon
        {
            get { return _playlistIcon; }
            set
            {
                _playlistIcon = value;
                this.OnPropertyChanged("PlaylistIcon");
            }
        }
        private Playlist _playlists;
        public Playlist Playlists
        {
            get { return _playlists; }
            set { _playlists = value; }
        }


        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private bool _isMaster;
        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        private bool _isSmartPlayList;
        public bool IsSmartPlayList
        {
            get { return _isSmartPlayList; }
            set { _isSmartPlayList = value; }
        }

        private int _distinguishedKind;
        public int DistinguishedKind
        {
            get { return _distinguishedKind; }
            set { _distinguishedKind = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so the count text shows nothing until a count is
        /// assigned.
        /// </summary>
        private string _playListMediaCount="";
        public string PlayListMediaCount
        {
            get { return _playListMediaCount; }
            set
            {
                _playListMediaCount = value;
                this.OnPropertyChanged("PlayListMediaCount");
            }
        }
    }
}
