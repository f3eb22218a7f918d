using System;

namespace TransferUI.Utilities
{
    /// <summary>
    /// The identities of the devices that are connected or connecting, shared by the connection
    /// threads.
    /// </summary>
    public class ConnDevicesManager
    {
        private static readonly ConnDevicesManager _instence = new ConnDevicesManager();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static ConnDevicesManager getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// True when the identity is connected or connecting.
        /// </summary>
        public bool IsCheckExistSerialnumber(string serialnumber)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Records a connecting identity.
        /// </summary>
        public void AddConnDevicesSerialnumber(string serialnumber)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Forgets an identity whose tab has closed.
        /// </summary>
        public void RemoveConnDevicesSerialnumber(string serialnumber)
        {
            throw new NotImplementedException();
        }
    }
}
