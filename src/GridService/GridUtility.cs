/*
 * Helpers for the grid feature: a registry flag that decides whether the tab is available, and
 * loading and unloading of three native libraries located through a registry install path.
 * LoadDependencies stores each module handle in a public static field, and UnloadDependencies
 * frees whichever handles are non-zero, so it belongs after loading.
 */
using System;
using System.Reflection;
using GFEClientCore.Common;
using Microsoft.Win32;
using Touchstone.Infrastructure.Registry;
using System.Net.NetworkInformation;

namespace GridService
{
    public static class GridUtility
    {
        #region Variables

        //Assembly dll to be loaded
        public const string StreamerAssembly = "nvwinstreamc.dll";
        public const string BifrostAssembly = "Bifrost.dll";
        public const string CudaAssembly = "cudart32_41_0.dll";

        /// <summary>
        /// Key path and value name passed to LoadUnmanagedAssembly for every library; the same key
        /// also holds the EnableGrid flag.
        /// </summary>
        public const string GridAssemblyRegRoot = @"SOFTWARE\NVIDIA Corporation\NvStreamC";
        public const string GridAssemblyRegKey = "InstallLocationX86";
        public const string EnableGridRegKey = "EnableGrid";
        /// <summary>
        /// Same name that GridClientExtension uses for its logger.
        /// </summary>
        public const string GridClientLoggerName = "GridClientLogger";

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Zero until LoadDependencies fills them by ref; UnloadDependencies skips any that are
        /// still zero.
        /// </summary>
        public static IntPtr BifrostHandle = default(IntPtr);
        public static IntPtr CudaHandle = default(IntPtr);
        public static IntPtr StreamerHandle = default(IntPtr);

        #endregion

        #region Public Methods

        /// <summary>
        /// Check to see if GRID Tab feature is enabled
        /// </summary>
        /// <returns>Whether or not the GRID Tab is enabled</returns>
        public static bool IsGridTabAvailable()
        {
            bool isAvailable = false;
            try
            {
                using (RegistryKey gridKey = RegistrySettings.OpenKeyForPath(GridAssemblyRegRoot, RegistryLocation.LocalMachineX64, true))
                {
                    if (gridKey != null)
                    {
                        var confirmed = gridKey.GetValue(EnableGridRegKey);
                        // A missing value means disabled, and any value Convert.ToInt32 turns into
                        // a positive number enables it, e.g. a DWORD of 1; a non-numeric string
                        // throws, lands in the catch and also yields false.
                        isAvailable = confirmed == null ? false : Convert.ToInt32(confirmed) > 0;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("GridTabAvailable failed: {0}", e.Message);
            }

            return isAvailable;
        }


        /// <summary>
        /// Load 3rd party dependency grid game streaming assemblies
        /// </summary>
        public static bool LoadDependencies()
        {
            // All three loads run even when an earlier one fails, each result is logged, and
            // success requires all three.
            bool loadBifrost = AssemblyExtension.LoadUnmanagedAssembly(ref BifrostHandle, GridAssemblyRegRoot, GridAssemblyRegKey, BifrostAssembly);
            bool loadCuda = AssemblyExtension.LoadUnmanagedAssembly(ref CudaHandle, GridAssemblyRegRoot, GridAssemblyRegKey, CudaAssembly);
            bool loadStreamer = AssemblyExtension.LoadUnmanagedAssembly(ref StreamerHandle, GridAssemblyRegRoot, GridAssemblyRegKey, StreamerAssembly);
            Logger.InfoFormat("Load bifrost [{0}], load cuda [{1}], load streamer [{2}]", loadBifrost, loadCuda, loadStreamer);

            return (loadBifrost && loadCuda && loadStreamer);
        }

        /// <summary>
        /// Unload 3rd party dependency grid game streaming assemblies
        /// </summary>
        public static void UnloadDependencies()
        {
            if (BifrostHandle != IntPtr.Zero)
                NVIDIA.Win32.Kernel32.NativeMethods.FreeLibrary(BifrostHandle);

            if (CudaHandle != IntPtr.Zero)
                NVIDIA.Win32.Kernel32.NativeMethods.FreeLibrary(CudaHandle);

            if (StreamerHandle != IntPtr.Zero)
                NVIDIA.Win32.Kernel32.NativeMethods.FreeLibrary(StreamerHandle);
        }

        #endregion 
    }
}
