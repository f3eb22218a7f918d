// Stand-in for the tools library (ToolsHelper): the facts of the running product.
using System;

namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// Describes the product named by ProgramAppName.
    /// </summary>
    public class SoftwareInfo
    {
        public static string ProgramAppName { get; set; }

        public static SoftwareInfo getInstence()
        {
            throw new NotImplementedException();
        }

        public string ProductName { get; private set; }

        public ProgramBaseInfo ProgramBaseInfo { get; private set; }

        public string ReleaseTime { get; private set; }

        public bool IsNeedRegister { get; private set; }

        public bool IsRegister { get; private set; }

        public bool IsFull { get; private set; }

        public bool SelfDll { get; private set; }

        public bool IsSupportiTunesLib { get; private set; }

        public bool IsSupportApp { get; private set; }

        public bool IsSupportMedia { get; private set; }

        public bool IsSupportPhoto { get; private set; }

        public bool IsSupportFileSystem { get; private set; }

        public bool IsSupportStorage { get; private set; }

        public bool IsSupportAth { get; private set; }
    }
}
