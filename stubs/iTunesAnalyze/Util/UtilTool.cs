// Stand-in for the media-library reader (iTunesAnalyze): where the library lives.
using System;

namespace iTunesAnalyze.Util
{
    /// <summary>
    /// Helpers of the media-library reader.
    /// </summary>
    public static class UtilTool
    {
        /// <summary>
        /// The folder that holds iTunes\iTunes Library.itl.
        /// </summary>
        public static string ReadiTunesMuiscFolder()
        {
            throw new NotImplementedException();
        }
    }
}
