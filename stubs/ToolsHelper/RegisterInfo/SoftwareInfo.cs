// Stand-in for the tools library (ToolsHelper): the facts of the running product. Instead of the
// library's product tables it derives them from the product name (ProgramAppName), the entry
// assembly's version and file date, and the licence stand-in.
using System;
using System.IO;
using System.Reflection;

namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// Describes the product named by ProgramAppName.
    /// </summary>
    public class SoftwareInfo
    {
        private static readonly object _locker = new object();

        private static SoftwareInfo _instence;

        /// <summary>
        /// The product name the program runs as, e.g. "PodTrans" or "PodTrans_Pro".
        /// </summary>
        public static string ProgramAppName { get; set; }

        /// <summary>
        /// The facts of the product named by ProgramAppName, read once that name is set.
        /// </summary>
        public static SoftwareInfo getInstence()
        {
            lock (_locker)
            {
                if (_instence == null)
                {
                    if (string.IsNullOrEmpty(ProgramAppName))
                    {
                        throw new InvalidOperationException("SoftwareInfo.ProgramAppName is not set.");
                    }
                    _instence = new SoftwareInfo(ProgramAppName);
                }
                return _instence;
            }
        }

        private SoftwareInfo(string appName)
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            ProgramBaseInfo = new ProgramBaseInfo();
            ProgramBaseInfo.AppName = (AppNameEnum)Enum.Parse(typeof(AppNameEnum), appName, true);
            ProgramBaseInfo.AppType = ProgramType.Normal;
            ProgramBaseInfo.AppVersion = entry.GetName().Version.ToString();
            // "PodTrans_Pro" is shown as "PodTrans Pro".
            ProductName = appName.Replace("_", " ");
            ReleaseTime = File.GetLastWriteTime(entry.Location).ToString("yyyy-MM-dd");

            IsNeedRegister = true;
            SelfDll = false;

            // The pages this program has a view for. It has no file-system or storage page.
            IsSupportiTunesLib = true;
            IsSupportApp = true;
            IsSupportMedia = true;
            IsSupportPhoto = true;
            IsSupportFileSystem = false;
            IsSupportStorage = false;
            IsSupportAth = true;
        }

        public string ProductName { get; private set; }

        public ProgramBaseInfo ProgramBaseInfo { get; private set; }

        public string ReleaseTime { get; private set; }

        public bool IsNeedRegister { get; private set; }

        /// <summary>
        /// Whether the licence server has accepted a key (asked each time).
        /// </summary>
        public bool IsRegister
        {
            get { return ToolsHelper.LicenseKeyHelper.LicenseKeyChecker.IsRegistered; }
        }

        /// <summary>
        /// The full version is the registered one.
        /// </summary>
        public bool IsFull
        {
            get { return IsRegister; }
        }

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
