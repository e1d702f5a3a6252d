/*
 * Request to start a game session: game id as an ANSI pointer, inline video settings, preferred
 * controller, transport, and the user's age as a 16-bit value.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbPlayParams
    {
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string gameId;

        /// NVbVideoSettings
        public NVbVideoSettings videoSettings;

        /// NVbInputDeviceType
        public NVbInputDeviceType preferredController;

        /// NVbTransportProtocol
        public NVbTransportProtocol transportProtocol;

        /// unsigned short
        [MarshalAs(UnmanagedType.U2)]
        public short userAge;
    }
}
