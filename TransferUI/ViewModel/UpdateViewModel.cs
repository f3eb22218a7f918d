using System;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using ToolsHelper.RegisterInfo;
using ToolsHelper.SysLog;
using TransferUI.Model.Entity;
using TransferUI.Utilities;
using TransferUI.View.Windows;

namespace TransferUI.ViewModel
{
    /// <summary>
    /// Checks for a newer version and shows the result. The update information (an XML file with
    /// Version, ReleaseDate, DownloadUrl and Notes) is downloaded from the UpdateUrl setting.
    /// </summary>
    public class UpdateViewModel : ViewModelBase
    {
        /// <summary>
        /// The open update window, or null.
        /// </summary>
        public Window updateFrm;

        /// <summary>
        /// The start-up check: shows the update window only when a newer version is found.
        /// </summary>
        public void AutoGetSoftwareUpdateInfo()
        {
            GetSoftwareUpdateInfo(false);
        }

        /// <summary>
        /// The menu's check: always reports the result.
        /// </summary>
        public void ManualGetSoftwareUpdateInfo()
        {
            GetSoftwareUpdateInfo(true);
        }

        /// <summary>
        /// The new version and its release date.
        /// </summary>
        public string NewVersionText { get; private set; }

        /// <summary>
        /// What the new version brings.
        /// </summary>
        public string Notes { get; private set; }

        /// <summary>
        /// Where the new version is downloaded.
        /// </summary>
        public string DownloadUrl { get; private set; }

        /// <summary>
        /// The caption of the download button.
        /// </summary>
        public string DownloadText
        {
            get { return LanguageResManager.GetResourceValue("Update_Download"); }
        }

        /// <summary>
        /// The caption of the close button.
        /// </summary>
        public string CloseText
        {
            get { return LanguageResManager.GetResourceValue("Dialog_Close"); }
        }

        /// <summary>
        /// Opens the download address.
        /// </summary>
        public ICommand DownloadCommand
        {
            get
            {
                return new RelayCommand((param) => CommonTool.OpenURL_shellMethod(this.DownloadUrl));
            }
        }

        /// <summary>
        /// Closes the update window.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand((param) => updateFrm.Close());
            }
        }

        /// <summary>
        /// Called on the UI thread: downloads the update information on a worker thread, then
        /// shows the result back on the UI thread.
        /// </summary>
        private void GetSoftwareUpdateInfo(bool isManual)
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            Thread thread = new Thread(new ThreadStart(() =>
            {
                string updateXml = null;
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        updateXml = client.DownloadString(new UrlEntity().UpdateUrl);
                    }
                }
                catch (Exception ex)
                {
                    LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
                }
                dispatcher.BeginInvoke(new Action(() => ShowUpdateInfo(updateXml, isManual)));
            }));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Shows the update window when the version found is newer than the running one; otherwise
        /// a manual check reports that the running version is the latest, or that the check failed.
        /// </summary>
        private void ShowUpdateInfo(string updateXml, bool isManual)
        {
            string message = LanguageResManager.GetResourceValue("Update_Check_Failed");
            try
            {
                if (updateXml != null)
                {
                    XElement update = XDocument.Parse(updateXml).Root;
                    Version newVersion = Version.Parse((string)update.Element("Version"));
                    Version runningVersion = Version.Parse(SoftwareInfo.getInstence().ProgramBaseInfo.AppVersion);
                    if (newVersion > runningVersion)
                    {
                        this.NewVersionText = string.Format(LanguageResManager.GetResourceValue("Update_New_Version"),
                            newVersion, (string)update.Element("ReleaseDate"));
                        this.Notes = (string)update.Element("Notes");
                        this.DownloadUrl = (string)update.Element("DownloadUrl");
                        updateFrm = new UpdateWindow();
                        updateFrm.DataContext = this;
                        updateFrm.Owner = MainViewManager.getInstence().MainWindowObject;
                        updateFrm.Closed += (sender, e) => updateFrm = null;
                        updateFrm.Show();
                        return;
                    }
                    message = string.Format(LanguageResManager.GetResourceValue("Update_Latest_Version"), runningVersion);
                }
            }
            catch (Exception ex)
            {
                LogMessager.Write(string.Format("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message), LogMessager.LogMessageType.Error);
            }
            if (isManual)
            {
                CommonTool.NoSelectMessage(message);
            }
        }
    }
}
