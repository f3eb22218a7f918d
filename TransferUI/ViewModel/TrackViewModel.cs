using System;
using ImobiePodLib.DataTypes;
using iTunesAnalyze.Entity;
using TransferUI.Model.Entity;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One track row, from a device track or a library track.
    /// </summary>
    public class TrackViewModel : ViewModelBase
    {
        /// <summary>
        /// A row for a device track.
        /// </summary>
        public TrackViewModel(TrackEntity track)
        {
            Title = track.Title;
            Artist = track.Artist;
            Album = track.Album;
            TimeSeconds = track.Seconds;
            FileSize = track.FileSize ?? new IPodTrackSize(0);
        }

        /// <summary>
        /// A row for a library track.
        /// </summary>
        public TrackViewModel(iTunesTrack track)
        {
            Title = track.Name;
            Artist = track.Artist;
            Album = track.Album;
            TimeSeconds = track.Seconds;
            FileSize = new IPodTrackSize(track.Size);
        }

        public string Title { get; private set; }

        public string Artist { get; private set; }

        public string Album { get; private set; }

        /// <summary>
        /// The length in whole seconds.
        /// </summary>
        public long TimeSeconds { get; private set; }

        /// <summary>
        /// The length as m:ss, or h:mm:ss from an hour on.
        /// </summary>
        public string Time
        {
            get
            {
                TimeSpan span = TimeSpan.FromSeconds(TimeSeconds);
                return span.TotalHours >= 1 ? string.Format("{0}:{1:mm\\:ss}", (int)span.TotalHours, span) : span.ToString("m\\:ss");
            }
        }

        public IPodTrackSize FileSize { get; private set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public long ByteCount
        {
            get { return FileSize.ByteCount; }
        }

        /// <summary>
        /// The size as text, such as "3.81MB".
        /// </summary>
        public string Size
        {
            get { return ToolsHelper.CommonTools.GetFileSizeString(ByteCount, 2); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }
}
