using System.Collections.Generic;

namespace TransferUI.Utilities
{
    /// <summary>
    /// The identities of the devices that are connected or connecting, shared by the connection
    /// threads.
    /// </summary>
    public class ConnDevicesManager
    {
        private static readonly ConnDevicesManager _instence = new ConnDevicesManager();

        private readonly HashSet<string> _serialnumbers = new HashSet<string>();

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
            lock (_serialnumbers)
            {
                return _serialnumbers.Contains(serialnumber);
            }
        }

        /// <summary>
        /// Records a connecting identity; recording it again changes nothing.
        /// </summary>
        public void AddConnDevicesSerialnumber(string serialnumber)
        {
            lock (_serialnumbers)
            {
                _serialnumbers.Add(serialnumber);
            }
        }

        /// <summary>
        /// Forgets an identity whose tab has closed.
        /// </summary>
        public void RemoveConnDevicesSerialnumber(string serialnumber)
        {
            lock (_serialnumbers)
            {
                _serialnumbers.Remove(serialnumber);
            }
        }
    }
}
