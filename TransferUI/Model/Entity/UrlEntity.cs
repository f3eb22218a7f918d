using System;
using System.Configuration;

namespace TransferUI.Model.Entity
{
    /// <summary>
    /// The product's web addresses, read from the appSettings of App.config.
    /// </summary>
    public class UrlEntity
    {
        public UrlEntity()
        {
            this.DownFullVersionUrl = ReadSetting("DownFullVersionUrl");
            this.SupportEmail = ReadSetting("SupportEmail");
            this.SupportWebUrl = ReadSetting("SupportWebUrl");
            this.iTunesDownloadUrl = ReadSetting("iTunesDownloadUrl");
            this.UpdateUrl = ReadSetting("UpdateUrl");
        }

        /// <summary>
        /// Where the full version is downloaded.
        /// </summary>
        public string DownFullVersionUrl { get; private set; }

        /// <summary>
        /// The support e-mail address.
        /// </summary>
        public string SupportEmail { get; private set; }

        /// <summary>
        /// The support web page.
        /// </summary>
        public string SupportWebUrl { get; private set; }

        /// <summary>
        /// Where iTunes is downloaded.
        /// </summary>
        public string iTunesDownloadUrl { get; private set; }

        /// <summary>
        /// Where the update information is downloaded.
        /// </summary>
        public string UpdateUrl { get; private set; }

        /// <summary>
        /// A setting's value with its %ENVVARS% expanded; empty when the setting is missing.
        /// </summary>
        private static string ReadSetting(string key)
        {
            return Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[key] ?? string.Empty);
        }
    }
}
