// Stand-in for the device library (ImobiePodLib): text helpers.
using System;

namespace ImobiePodLib.Parsers
{
    /// <summary>
    /// Text helpers of the device library.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// A duration in English words (seconds, minutes, hours).
        /// </summary>
        public static string GetTimeString(long seconds, bool flag)
        {
            throw new NotImplementedException();
        }
    }
}
