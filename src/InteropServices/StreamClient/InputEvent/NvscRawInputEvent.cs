namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    using System;

    /// <summary>
    /// Represents a rawinput event.
    /// </summary>
    public struct NvscRawInputEvent
    {
        /// <summary>
        /// Specifies streaming client OS types.
        /// </summary>
        public enum NvscInputOsType
        {
            /// <summary>
            /// Indicates the Windows operating system.
            /// </summary>
            NVSC_OS_WINDOWS,

            /// <summary>
            /// Indicates the Android operating system.
            /// </summary>
            NVSC_OS_ANDROID,
        }

        /// <summary>
        /// Gets the operating system.
        /// </summary>
        public NvscInputOsType osType;

        /// <summary>
        /// Gets the size of rawinput data.
        /// </summary>
        public int size;

        /// <summary>
        /// Gets the pointer to rawinput data.
        /// </summary>
        public IntPtr rawInputData;
    }
}
