namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    /// <summary>
    /// Represents input windows message types for a mouse type of input device.
    /// </summary>
    public enum NvscMouseEvtType
    {
        /// <summary>
        /// Indicates a left button is pressed.
        /// </summary>
        NVSC_MEVT_LBUTTONDOWN = 0,

        /// <summary>
        /// Indicates a left button is released.
        /// </summary>
        NVSC_MEVT_LBUTTONUP,

        /// <summary>
        /// Indicates a left button is doubleclicked.
        /// </summary>
        NVSC_MEVT_LBUTTONDBLCLK,

        /// <summary>
        /// Indicates a right button is pressed.
        /// </summary>
        NVSC_MEVT_RBUTTONDOWN,

        /// <summary>
        /// Indicates a right button is released.
        /// </summary>
        NVSC_MEVT_RBUTTONUP,

        /// <summary>
        /// Indicates a right button is doubleclicked.
        /// </summary>
        NVSC_MEVT_RBUTTONDBLCLK,

        /// <summary>
        /// Indicates a middle button is pressed.
        /// </summary>
        NVSC_MEVT_MBUTTONDOWN,

        /// <summary>
        /// Indicates a middle button is released.
        /// </summary>
        NVSC_MEVT_MBUTTONUP,

        /// <summary>
        /// Indicates a middle button is doubleclicked.
        /// </summary>
        NVSC_MEVT_MBUTTONDBLCLK,

        /// <summary>
        /// Indicates a mouse wheel is rotated.
        /// </summary>
        NVSC_MEVT_MOUSEWHEEL,

        /// <summary>
        /// Indicates a mouse is moved.
        /// </summary>
        NVSC_MEVT_MOUSEMOVE,
    }
}
