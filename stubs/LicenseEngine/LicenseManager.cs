// Stand-in for the maker's licence engine (LicenseManager), which cannot be had.
// It keeps the licence check in force: it validates no key, so every key is refused and
// AddKey stores nothing. It lists and removes the unlock keys stored in the registry
// (HKEY_LOCAL_MACHINE\Software\Syncfusion\UnlockKeys, one value per key), for real.
using System;
using Microsoft.Win32;

namespace Syncfusion.Licensing
{
    public class LicenseManager
    {
        private const string KeysPath = @"Software\Syncfusion\UnlockKeys";

        /// <summary>
        /// The unlock keys stored in the registry; empty when none are stored.
        /// </summary>
        public string[] GetAllKeys()
        {
            using (RegistryKey keys = Registry.LocalMachine.OpenSubKey(KeysPath))
            {
                return keys == null ? new string[0] : keys.GetValueNames();
            }
        }

        /// <summary>
        /// No key can be validated here, so there is no diagnostic information for any key.
        /// </summary>
        public string GetKeyDiagnosticInformation(string key)
        {
            return null;
        }

        /// <summary>
        /// Refuses the key: nothing is stored.
        /// </summary>
        public void AddKey(string key, string productVersion)
        {
            throw new ApplicationException("The unlock key is not valid");
        }

        public void RemoveKey(string key)
        {
            using (RegistryKey keys = Registry.LocalMachine.OpenSubKey(KeysPath, true))
            {
                if (keys != null)
                {
                    keys.DeleteValue(key, false);
                }
            }
        }
    }
}
