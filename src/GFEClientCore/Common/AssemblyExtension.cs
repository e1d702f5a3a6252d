using System;
using System.IO;
using Microsoft.Win32;
using Touchstone.Infrastructure.Registry;

namespace GFEClientCore.Common
{
    /// <summary>
    /// Loads native libraries from an install folder named in the registry.
    /// </summary>
    public static class AssemblyExtension
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("GridClientLogger");

        /// <summary>
        /// Loads fileName from the folder held in the value regKey of HKLM\regRoot.
        /// </summary>
        /// <param name="handle">Receives the loaded library's handle</param>
        /// <param name="regRoot">Key that holds the install folder</param>
        /// <param name="regKey">Value that names the install folder</param>
        /// <param name="fileName">Library file in that folder</param>
        /// <returns>Whether the library was loaded</returns>
        public static bool LoadUnmanagedAssembly(ref IntPtr handle, string regRoot, string regKey, string fileName)
        {
            using (RegistryKey key = RegistrySettings.OpenKeyForPath(regRoot, RegistryLocation.LocalMachineX64, true))
            {
                string folder = key == null ? null : key.GetValue(regKey) as string;
                if (string.IsNullOrEmpty(folder))
                {
                    Logger.WarnFormat("No install folder in {0}\\{1}", regRoot, regKey);
                    return false;
                }

                string path = Path.Combine(folder, fileName);
                if (!File.Exists(path))
                {
                    Logger.WarnFormat("Missing {0}", path);
                    return false;
                }

                handle = NVIDIA.Win32.Kernel32.NativeMethods.LoadLibrary(path);
                return handle != IntPtr.Zero;
            }
        }
    }
}
