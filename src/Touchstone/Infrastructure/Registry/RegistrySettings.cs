using Microsoft.Win32;

namespace Touchstone.Infrastructure.Registry
{
    /// <summary>
    /// Opens registry keys by path in a given hive and view.
    /// </summary>
    public static class RegistrySettings
    {
        /// <summary>
        /// Opens the key at path for reading; null when the key is absent.
        /// </summary>
        /// <param name="path">Key path below the hive</param>
        /// <param name="location">Hive and view to open it in</param>
        /// <param name="readOnly">Whether the key is opened for reading only</param>
        public static RegistryKey OpenKeyForPath(string path, RegistryLocation location, bool readOnly)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                return root.OpenSubKey(path, !readOnly);
            }
        }
    }
}
