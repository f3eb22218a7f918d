// Stand-in for the device library (ImobiePodLib): text helpers.
namespace ImobiePodLib.Parsers
{
    /// <summary>
    /// Text helpers of the device library.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// A duration in English words, such as "1 hours 3 minutes 20 seconds", without leading
        /// zero parts. The only caller passes false for flag, which this stand-in does not use.
        /// </summary>
        public static string GetTimeString(long seconds, bool flag)
        {
            long hours = seconds / 3600;
            long minutes = seconds % 3600 / 60;
            if (hours > 0)
            {
                return string.Format("{0} hours {1} minutes {2} seconds", hours, minutes, seconds % 60);
            }
            if (minutes > 0)
            {
                return string.Format("{0} minutes {1} seconds", minutes, seconds % 60);
            }
            return string.Format("{0} seconds", seconds);
        }
    }
}
