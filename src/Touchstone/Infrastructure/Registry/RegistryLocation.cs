namespace Touchstone.Infrastructure.Registry
{
    /// <summary>
    /// Registry hive and view a key is opened in.
    /// </summary>
    public enum RegistryLocation
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE, 64-bit view.
        /// </summary>
        LocalMachineX64,
    }
}
