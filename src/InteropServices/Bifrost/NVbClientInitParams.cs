/*
 * Startup parameters for the native client, laid out in declaration order: server name and client
 * identifier as ANSI string pointers, a 16-bit port, the configuration profile, and decoder and
 * renderer values.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    /// <summary>
    /// The port is unsigned 16-bit, so any value must lie in 0 to 65535 before assignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbClientInitParams
    {
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string serverName;

        /// unsigned short
        [MarshalAs(UnmanagedType.U2)]
        public ushort port;

        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string clientIdentifier;

        /// NVbConfigurationProfile
        public NVbConfigurationProfile profile;

        /// NvscVideoDecoder
        public NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder.NvscVideoDecoder videoDecoder;

        /// NvscAudioRenderer
        public NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer.NvscAudioRenderer audioRenderer;
    }
}
