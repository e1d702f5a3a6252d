namespace NVIDIA.GridService.InteropServices.StreamClient.InputEvent
{
    /// <summary>
    /// Represents a gamepad event.
    /// </summary>
    public struct NvscGamepadEvent
    {
    }
}
