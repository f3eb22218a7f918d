// Stand-in for the device library (ImobiePodLib): the registry of connected devices.
using System;

namespace ImobiePodLib.CPod
{
    /// <summary>
    /// The registry of IPods, keyed by identity.
    /// </summary>
    public class CIPodManager
    {
        private static readonly CIPodManager _instence = new CIPodManager();

        public static CIPodManager getInstence()
        {
            return _instence;
        }

        /// <summary>
        /// Returns null for an unknown key.
        /// </summary>
        public IPod GetCIPodByKey(string key)
        {
            throw new NotImplementedException();
        }

        public void DestoryCIPodByKey(string key)
        {
            throw new NotImplementedException();
        }

        public void DestoryAllCIPod()
        {
            throw new NotImplementedException();
        }
    }
}
