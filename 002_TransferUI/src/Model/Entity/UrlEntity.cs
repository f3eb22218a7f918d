using System;

namespace TransferUI.Model.Entity
{
    /// <summary>
    /// The product's web addresses.
    /// </summary>
    public class UrlEntity
    {
        public UrlEntity()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Where the full version is downloaded.
        /// </summary>
        public string DownFullVersionUrl { get; private set; }
    }
}
