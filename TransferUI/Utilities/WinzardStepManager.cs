using TransferUI.Entity.Wizard;

namespace TransferUI.Utilities
{
    /// <summary>
    /// The export wizard's state: its source device, its target, the step shown next and whether
    /// a library file exists.
    /// </summary>
    public class WinzardStepManager
    {
        private static readonly WinzardStepManager _instence = new WinzardStepManager();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static WinzardStepManager getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// The identity of the device the wizard exports from.
        /// </summary>
        public string DeviceIdentity { get; set; }

        /// <summary>
        /// The export target.
        /// </summary>
        public WinzardType WinzardType { get; set; }

        /// <summary>
        /// The wizard page shown next.
        /// </summary>
        public WinzardStep RecordWinzardStep { get; set; }

        /// <summary>
        /// Whether the library file exists.
        /// </summary>
        public bool IsExistiTunes { get; set; }
    }
}
