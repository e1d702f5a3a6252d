/*
 * Progress report from the native client: queue position, load percentage and remaining time, with
 * a message saying which loading stage it describes.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbLoadStatusChangedData
    {
        [MarshalAs(UnmanagedType.U4)]
        public int queuePosition;

        /// float
        public float percentLoaded;

        /// float
        public float timeRemaining;

        /// NVbLoadStatusChangedMessage
        public NVbLoadStatusChangedMessage statusMessage;
    }
}
