/*
 * Network test results and their limits from the native client, in field order. Each measured
 * value has a matching limit field of the same type further down. Latency values are 64-bit
 * unsigned, packet and frame loss are doubles, and the jitter and bandwidth figures are unsigned
 * 32-bit values read as int.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    /// <summary>
    /// The private networkTestGuid at the end takes 37 inline bytes, so removing or moving it
    /// changes the layout the native side fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbNetworkCapabilityResults
    {
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int bandwidth;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int jitter;
        
        /// long
        [MarshalAs(UnmanagedType.U8)]
        public ulong latency;
        
        /// double
        public double packetLoss;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int averageFrameJitter;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int percentile99thFrameJitter;
        
        /// double
        public double frameLoss;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int bandwidthLimit;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int jitterLimit;
        
        /// long
        [MarshalAs(UnmanagedType.U8)]
        public ulong latencyLimit;

        /// double
        public double packetLossLimit;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int averageFrameJitterLimit;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int percentile99thFrameJitterLimit;

        /// double
        public double frameLossLimit;
        
        /// NVbGuid
        private NVbGuid networkTestGuid;
    }

}
