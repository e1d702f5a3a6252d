namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    /// <summary>
    /// Represents a mouse event.
    /// </summary>
    public struct NvscMouseEvent
    {
        /// <summary>
        /// Gets the mouse message.
        /// </summary>
        public NvscMouseEvtType type;

        /// <summary>
        /// Gets the key-flags.
        /// </summary>
        public int flags;

        /// <summary>
        /// Gets the x coordinate of the cursor.
        /// </summary>
        public int xpos;

        /// <summary>
        /// Gets the y coordinate of the cursor.
        /// </summary>
        public int ypos;

        /// <summary>
        /// Gets additional data depending on message type.
        /// </summary>
        public int data;
    }
}
