// Stand-in for the device library (ImobiePodLib): the registry of connected devices. Device's
// folder watcher registers each device it finds here.
using System.Collections.Generic;

namespace ImobiePodLib.CPod
{
    /// <summary>
    /// The registry of IPods, keyed by identity and shared across threads.
    /// </summary>
    public class CIPodManager
    {
        private static readonly CIPodManager _instence = new CIPodManager();

        private readonly Dictionary<string, IPod> _ipods = new Dictionary<string, IPod>();

        private readonly object _locker = new object();

        public static CIPodManager getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// Returns null for an unknown key.
        /// </summary>
        public IPod GetCIPodByKey(string key)
        {
            IPod ipod = null;
            if (key != null)
            {
                lock (_locker)
                {
                    _ipods.TryGetValue(key, out ipod);
                }
            }
            return ipod;
        }

        /// <summary>
        /// Forgets the device with this identity.
        /// </summary>
        public void DestoryCIPodByKey(string key)
        {
            lock (_locker)
            {
                _ipods.Remove(key);
            }
        }

        /// <summary>
        /// Forgets every device.
        /// </summary>
        public void DestoryAllCIPod()
        {
            lock (_locker)
            {
                _ipods.Clear();
            }
        }

        /// <summary>
        /// Registers a device under its identity.
        /// </summary>
        internal void AddCIPod(string key, IPod ipod)
        {
            lock (_locker)
            {
                _ipods[key] = ipod;
            }
        }
    }
}
