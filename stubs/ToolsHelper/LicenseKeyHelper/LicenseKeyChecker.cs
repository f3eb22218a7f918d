// Stand-in for the licence server that the tools library (ToolsHelper) asks. The server cannot be
// reached from here, so it refuses every key and nothing is ever registered.
namespace ToolsHelper.LicenseKeyHelper
{
    /// <summary>
    /// Checks a licence key with the licence server.
    /// </summary>
    public static class LicenseKeyChecker
    {
        /// <summary>
        /// True once the server has accepted a key; the stand-in server accepts none.
        /// </summary>
        public static bool IsRegistered
        {
            get { return false; }
        }

        /// <summary>
        /// Asks the server about a key. The stand-in server refuses every key.
        /// </summary>
        public static bool CheckKey(string licenseKey)
        {
            return false;
        }
    }
}
