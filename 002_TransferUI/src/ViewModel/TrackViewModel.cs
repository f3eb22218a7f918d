using ImobiePodLib.DataTypes;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// One track row.
    /// </summary>
    public class TrackViewModel : ViewModelBase
    {
        /// <summary>
        /// The length in whole seconds.
        /// </summary>
        public long TimeSeconds { get; set; }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public long ByteCount
        {
            get { return FileSize == null ? 0 : FileSize.ByteCount; }
        }

        public IPodTrackSize FileSize { get; set; }
    }
}
