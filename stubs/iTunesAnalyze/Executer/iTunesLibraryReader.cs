// Stand-in for the media-library reader (iTunesAnalyze): reads the XML property list
// "iTunes\iTunes Library.xml" under UtilTool.ReadiTunesMuiscFolder().
using System;
using iTunesAnalyze.Entity;

namespace iTunesAnalyze.Executer
{
    /// <summary>
    /// Reads the PC's library.
    /// </summary>
    public static class iTunesLibraryReader
    {
        /// <summary>
        /// The path of the library file.
        /// </summary>
        public static string LibraryFilePath()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the library; null when there is no library file.
        /// </summary>
        public static iTunesLibrary Read()
        {
            throw new NotImplementedException();
        }
    }
}
