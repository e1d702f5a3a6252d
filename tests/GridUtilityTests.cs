/*
 * Tests registry-driven helpers that decide whether the grid tab is shown and load three native
 * libraries from an install folder named in the registry. Each step rewrites the registry key so
 * exactly one value is present before the helper is called.
 */
using System;
using System.IO;
using GridService;
using Microsoft.Win32;
using Xunit;

namespace NVIDIA.GridService.Tests
{
    public class GridUtilityTests
    {
        private static readonly string RegistryFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// A static constructor runs before any test in the class touches the registry, so the
        /// redirect is in place for every call.
        /// </summary>
        static GridUtilityTests()
        {
            // Mono keeps HKLM in files; this moves them out of the machine's own registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
        }

        private static void WriteKey(string name, object value)
        {
            // Passing false means a missing key is not an error; removing the whole subtree first
            // leaves only the value written below.
            Registry.LocalMachine.DeleteSubKeyTree(GridUtility.GridAssemblyRegRoot, false);
            if (name == null)
                return;
            using (var key = Registry.LocalMachine.CreateSubKey(GridUtility.GridAssemblyRegRoot))
            {
                key.SetValue(name, value);
            }
        }

        [Fact]
        public void GridTabFollowsEnableGrid()
        {
            WriteKey(GridUtility.EnableGridRegKey, 1);
            Assert.True(GridUtility.IsGridTabAvailable());

            WriteKey(GridUtility.EnableGridRegKey, 0);
            Assert.False(GridUtility.IsGridTabAvailable());

            // A null name leaves the key absent, and a missing setting must count as disabled.
            WriteKey(null, null);
            Assert.False(GridUtility.IsGridTabAvailable());
        }

        [Fact]
        public void LoadDependenciesLoadsAllThreeFromTheInstallFolder()
        {
            // The test output folder holds all three libraries, so loading succeeds and every
            // handle is non-zero.
            WriteKey(GridUtility.GridAssemblyRegKey, AppDomain.CurrentDomain.BaseDirectory);
            Assert.True(GridUtility.LoadDependencies());
            Assert.NotEqual(IntPtr.Zero, GridUtility.BifrostHandle);
            Assert.NotEqual(IntPtr.Zero, GridUtility.CudaHandle);
            Assert.NotEqual(IntPtr.Zero, GridUtility.StreamerHandle);
            GridUtility.UnloadDependencies();

            string partial = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(partial);
            // Only two of the three libraries are copied, so loading must fail when the streamer
            // is missing.
            foreach (var file in new[] { GridUtility.BifrostAssembly, GridUtility.CudaAssembly })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(partial, file));
            WriteKey(GridUtility.GridAssemblyRegKey, partial);
            Assert.False(GridUtility.LoadDependencies());
            Directory.Delete(partial, true);

            // Writing a different value wipes the install folder entry, so loading fails with no
            // folder to load from.
            WriteKey(GridUtility.EnableGridRegKey, 1);
            Assert.False(GridUtility.LoadDependencies());
        }
    }
}
