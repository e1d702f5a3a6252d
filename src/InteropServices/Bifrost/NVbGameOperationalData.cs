/*
 * Two unsigned native ints for a game, a featured value and a maximum single-session play time, in
 * field order.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbGameOperationalData
    {
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int featured;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int maxSingleSessionPlayTime;
    }
}
