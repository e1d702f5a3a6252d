namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents an input event, such as mouse, keyboard, gamepad and rawinput.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct NvscInputEvent
    {
        /// <summary>
        /// Specifies input event types.
        /// </summary>
        public enum NvscInputEventType
        {
            /// <summary>
            /// Indicates a keyboard event.
            /// </summary>
            NVSC_EVENT_KEYBOARD,

            /// <summary>
            /// Indicates a mouse event.
            /// </summary>
            NVSC_EVENT_MOUSE,

            /// <summary>
            /// Indicates a gamepad event.
            /// </summary>
            NVSC_EVENT_GAMEPAD,

            /// <summary>
            /// Indicates a RAWINPUT message.
            /// </summary>
            NVSC_EVENT_RAWINPUT,
        }

        /// <summary>
        /// Gets the input event type.
        /// </summary>
        [FieldOffset(0)]
        public NvscInputEventType type;

        /// <summary>
        /// Gets the event details if the type is a keyboard event.
        /// </summary>
        [FieldOffset(4)]
        public NvscKeyboardEvent keyEvent;

        /// <summary>
        /// Gets the event details if the type is a mouse event.
        /// </summary>
        [FieldOffset(4)]
        public NvscMouseEvent mouseEvent;

        /// <summary>
        /// Gets the event details if the type is a gamepad event.
        /// </summary>
        [FieldOffset(4)]
        public NvscGamepadEvent gamepadEvent;

        /// <summary>
        /// Gets the event details if the type is a raw input event.
        /// </summary>
        [FieldOffset(4)]
        public NvscRawInputEvent rawInputEvent;
    }
}
