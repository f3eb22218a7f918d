// Stand-in for the licence server that the tools library (ToolsHelper) asks: it refuses every key.
using System;

namespace ToolsHelper.LicenseKeyHelper
{
    /// <summary>
    /// Checks a licence key with the licence server.
    /// </summary>
    public static class LicenseKeyChecker
    {
        /// <summary>
        /// True when the server accepts the key.
        /// </summary>
        public static bool CheckKey(string licenseKey)
        {
            throw new NotImplementedException();
        }
    }
}
