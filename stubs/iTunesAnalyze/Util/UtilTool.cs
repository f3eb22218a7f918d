// Stand-in for the media-library reader (iTunesAnalyze): where the library lives. The real
// library asks the host program; this one takes the setting iTunesMusicFolder (App.config),
// else the user's Music folder.
using System;
using System.Configuration;

namespace iTunesAnalyze.Util
{
    /// <summary>
    /// Helpers of the media-library reader.
    /// </summary>
    public static class UtilTool
    {
        /// <summary>
        /// The folder that holds iTunes\iTunes Library.itl: the setting iTunesMusicFolder, with its
        /// %VARIABLES% expanded, else the user's Music folder.
        /// </summary>
        public static string ReadiTunesMuiscFolder()
        {
            string folder = ConfigurationManager.AppSettings["iTunesMusicFolder"];
            if (!string.IsNullOrEmpty(folder))
            {
                return Environment.ExpandEnvironmentVariables(folder);
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        }
    }
}
