// Stand-in for the tools library (ToolsHelper): process helpers. It finds child processes through
// the WMI class Win32_Process (ParentProcessId) and ends them with Process.Kill.
using System;
using System.Diagnostics;
using System.Management;

namespace ToolsHelper.Tool
{
    /// <summary>
    /// Process helpers.
    /// </summary>
    public static class WinProcessHelper
    {
        /// <summary>
        /// Ends the processes whose parent is processId, and their own children first.
        /// </summary>
        public static void KillAllChildProcess(int processId)
        {
            string query = "SELECT ProcessId FROM Win32_Process WHERE ParentProcessId=" + processId;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection children = searcher.Get())
            {
                foreach (ManagementObject child in children)
                {
                    int childId = Convert.ToInt32(child["ProcessId"]);
                    KillAllChildProcess(childId);
                    try
                    {
                        Process.GetProcessById(childId).Kill();
                    }
                    catch (ArgumentException)
                    {
                        // The child has already ended.
                    }
                    catch (InvalidOperationException)
                    {
                        // The child ended between the query and Kill.
                    }
                }
            }
        }
    }
}
