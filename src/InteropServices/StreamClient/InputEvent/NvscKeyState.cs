namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    /// <summary>
    /// Represents keyboard key states.
    /// </summary>
    public enum NvscKeyState
    {
        /// <summary>
        /// Indicates key up.
        /// </summary>
        NVSC_KEYSTATE_UP,

        /// <summary>
        /// Indicates key down.
        /// </summary>
        NVSC_KEYSTATE_DOWN,
    }
}
