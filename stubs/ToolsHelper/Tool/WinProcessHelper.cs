// Stand-in for the tools library (ToolsHelper): process helpers.
using System;

namespace ToolsHelper.Tool
{
    /// <summary>
    /// Process helpers.
    /// </summary>
    public static class WinProcessHelper
    {
        /// <summary>
        /// Ends the processes whose parent is processId.
        /// </summary>
        public static void KillAllChildProcess(int processId)
        {
            throw new NotImplementedException();
        }
    }
}
