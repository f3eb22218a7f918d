/*
 * Row model for one playlist in a list of the wizard: only IsCheck, PlayIconVisibility,
 * IsSelected, PlaylistIcon and PlayListMediaCount raise change notifications, while the
 * identifying fields are plain values. Selecting a row also checks it, so the two flags move
 * together when the selection drives them.
 */
using System.Windows.Media;
using System.Windows;
using ToolsHelper.SysLog;
using ToolsHelper.RegisterInfo;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// 精简版播放窗口的歌单实体
    /// </summary>
    public class WizardPlayListViewModel : ViewModelBase
    {
        /// <summary>
        /// Id, Name, Playlist, IsMaster, IsSmartPlayList and DistinguishedKind raise no change
        /// notification. Set them before the row is bound, or the view will not show later changes.
        /// </summary>
        private long _id;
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
                base.OnPropertyChanged("IsCheck");
            }
        }
        /// <summary>
        /// 歌单图标
        /// </summary>
        private Visibility _playIconVisibility;
        public Visibility PlayIconVisibility
        {
            get { return _playIconVisibility; }
            set
            {
                _playIconVisibility = value;
                base.OnPropertyChanged("PlayIconVisibility");
            }
        }
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Selecting also writes IsCheck, so the IsCheck notification fires before the
            // IsSelected one; setting IsCheck directly leaves IsSelected unchanged.
            set
            {
                _isSelected = value;
                this.IsCheck = _isSelected;
                base.OnPropertyChanged("IsSelected");
            }
        }

        private ImageSource _playlistIcon;
        public ImageSource PlaylistIcon
        {
            get { return _playlistIcon; }
            set
            {
                _playlistIcon = value;
                base.OnPropertyChanged("PlaylistIcon");
            }
        }

        //播放列表
        private ImobiePodLib.Parsers.iTunesDB.Playlist _playlist;
        /// <summary>
        /// Holds the parsed playlist from ImobiePodLib's iTunesDB parser that this row stands for.
        /// </summary>
        public ImobiePodLib.Parsers.iTunesDB.Playlist Playlist
        {
            get { return _playlist; }
            set { _playlist = value; }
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
        /// Starts as an empty string rather than null, so a binding shows blank text until a count
        /// is assigned.
        /// </summary>
        private string _playListMediaCount = "";
        public string PlayListMediaCount
        {
            get { return _playListMediaCount; }
            set
            {
                _playListMediaCount = value;
                base.OnPropertyChanged("PlayListMediaCount");
            }
        }
    }
}
