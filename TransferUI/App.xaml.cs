/*
 * Starts the application: it sets up logging, derives a product name from the app domain's
 * friendly name (or, if reading that throws, from the executing assembly's module name) and maps
 * it onto one of eight known names. An unrecognized name or a second running copy of the same
 * process ends the app through Shutdown before any window exists. Otherwise the name is kept in
 * SoftwareInfo.ProgramAppName, that product's language resources are loaded, and a splash window
 * is shown with its own view model.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using ToolsHelper.RegisterInfo;
using ToolsHelper.SysLog;
using TransferUI.Utilities;
using TransferUI.View;
using TransferUI.ViewModel;

namespace TransferUI
{
    public partial class App : Application
    {
        /// <summary>
        /// When attached to the dispatcher's unhandled-exception event, only
        /// InvalidOperationException is marked handled so the app keeps running; any other
        /// exception type is left unhandled and follows the default dispatcher behavior.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception is InvalidOperationException)
            {
                e.Handled = true;
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Logging is initialized first so that every later step, including the failure paths,
            // can write to the log.
            LogMessager.Init();
            LogMessager.WriteDebug("---------------------------");
            string projectName = "";
            string[] nameParts = null;
            try
            {
                LogMessager.WriteDebug("FriendlyName:" + AppDomain.CurrentDomain.FriendlyName);
                // Only the text before the first dot is used later, e.g. "Tool.exe" splits into
                // ["Tool", "exe"] and gives "Tool".
                nameParts = AppDomain.CurrentDomain.FriendlyName.Split('.');
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }

            // String.Split always returns at least one element, so the fallback branch is reached
            // only when reading FriendlyName threw and nameParts stayed null.
            if (nameParts != null && nameParts.Length > 0)
            {
                projectName = nameParts.First();
                LogMessager.WriteDebug("FriendlyName - ProjectName:" + projectName);
            }
            else
            {
                projectName = Assembly.GetExecutingAssembly().ManifestModule.Name;
                if (!string.IsNullOrEmpty(projectName))
                {
                    // Every dot and every "exe" or "EXE" substring is removed, e.g. "Tool.exe"
                    // becomes "Toolexe" and then "Tool".
                    projectName = projectName.Replace(".", "").Replace("exe", "").Replace("EXE", "");
                }
                LogMessager.WriteDebug("ManifestModule - ProjectName:" + projectName);
            }

            LogMessager.WriteDebug("Begin Match ProjectName");
            // Matching is case-insensitive and returns the canonical spelling, or an empty string
            // for any unrecognized name, which triggers the shutdown below.
            projectName = MatchProjectName(projectName);
            LogMessager.WriteDebug("After Match ProjectName");
            LogMessager.WriteDebug("Begin Startup Appliction");
            LogMessager.WriteDebug(string.Format("--------------------- {0}.exe ---------------------", projectName));
            LogMessager.WriteDebug("Before Load Language Culture");
            // The culture is fixed to en-US before the name check, so even the shutdown path runs
            // with this culture loaded.
            LanguageResManager.UpdateCulture("en-US");
            LogMessager.WriteDebug("After  Load Language Culture");

            // An empty name means the product was not recognized. In that case the application
            // shuts down before any text is loaded or any window is created.
            if (AppDomain.CurrentDomain == null || string.IsNullOrEmpty(projectName))
            {
                LogMessager.WriteDebug("Project Assembly GetName Is Null");
                Shutdown();
                return;
            }

            LogMessager.WriteDebug(string.Format("Program Software Name:{0}", projectName));
            // ProgramAppName must be set before LoadProductLangResource, which is passed the same
            // stored value.
            SoftwareInfo.ProgramAppName = projectName;
            LogMessager.WriteDebug("Before Set Product LangResource");
            LanguageResManager.LoadProductLangResource(SoftwareInfo.ProgramAppName);
            LogMessager.WriteDebug("After  Set Product LangResource");

            // The single-instance check runs only after the name and resources are resolved, and a
            // positive result ends startup before base.OnStartup runs.
            if (ProcessHasBeenlaunched())
            {
                Shutdown();
                return;
            }

            base.OnStartup(e);
            // With explicit shutdown mode, closing the splash or any later window does not end the
            // process; some code must call Shutdown.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            LogMessager.WriteDebug("Before Splash Window - Init SplashWindowViewModel");
            SplashWindowViewModel splashViewModel = new SplashWindowViewModel();
            LogMessager.WriteDebug(" After Splash Window - Init finish SplashWindowViewModel");
            LogMessager.WriteDebug("Before Splash Window - Init SplashWindow");
            SplashWindow splashWindow = new SplashWindow();
            LogMessager.WriteDebug(" After Splash Window - Init finish SplashWindow");
            // The view model gets its window reference before the window is bound and shown, so it
            // can act on the window from its first use.
            splashViewModel.SplashWindow = splashWindow;
            splashWindow.DataContext = splashViewModel;
            splashWindow.Show();
        }

        /// <summary>
        /// Lower-cases the input and returns the canonical casing for one of eight known names; any
        /// other input, including a name that only differs by extra characters, yields an empty
        /// string.
        /// </summary>
        private string MatchProjectName(string ProjectName)
        {
            string matchedName = "";
            switch (ProjectName.ToLower())
            {
                case "anytrans":
                    matchedName = "AnyTrans";
                    break;
                case "phonebrowse":
                    matchedName = "PhoneBrowse";
                    break;
                case "phonetrans":
                    matchedName = "PhoneTrans";
                    break;
                case "phonetrans_pro":
                    matchedName = "PhoneTrans_Pro";
                    break;
                case "podtrans":
                    matchedName = "PodTrans";
                    break;
                case "podtrans_pro":
                    matchedName = "PodTrans_Pro";
                    break;
                case "phoneclean":
                    matchedName = "PhoneClean";
                    break;
                case "apptrans":
                    matchedName = "AppTrans";
                    break;
            }
            return matchedName;
        }

        private bool ProcessHasBeenlaunched()
        {
            try
            {
                LogMessager.WriteDebug("Before ProcessHasBeenlaunched");
                Process[] processes = Process.GetProcesses();
                string AppProcessName = Process.GetCurrentProcess().ProcessName;
                // The current process is in the list too, so a count above one means at least one
                // other process shares this process name.
                var sameProcesses = processes.Where(p => p.ProcessName == AppProcessName);
                if (sameProcesses != null && sameProcesses.Count() > 1)
                {
                    LogMessager.WriteDebug("After ProcessHasBeenlaunched, retrun true");
                    return true;
                }
                LogMessager.WriteDebug("After ProcessHasBeenlaunched, retrun false");
                return false;
            }
            catch (Exception ex)
            {
                LogMessager.WriteDebug(string.Format("ProcessHasBeenlaunched Exception: {0}", ex.Message));
                // Any failure while listing processes is treated as "already running", so startup
                // stops rather than risk a second copy.
                return true;
            }
        }
    }
}
