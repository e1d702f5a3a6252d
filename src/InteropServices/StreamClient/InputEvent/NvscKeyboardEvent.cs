namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a keyboard event.
    /// </summary>
    public struct NvscKeyboardEvent
    {
        /// <summary>
        /// Gets the current "logical" key code.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int keyCode;

        /// <summary>
        /// Gets the key's scan code.
        /// </summary>
        public int scanCode;

        /// <summary>
        /// Gets the key-flags.
        /// </summary>
        public int flags;

        /// <summary>
        /// Gets the state of the key.
        /// </summary>
        public NvscKeyState keyState;

        /// <summary>
        /// Gets the previous state of the key.
        /// </summary>
        public NvscKeyState prevKeyState;

        /// <summary>
        /// Gets the repeat count.
        /// </summary>
        public int repeatCount;
    }
}
