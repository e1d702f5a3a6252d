/*
 * Pairs an input device type with a count, and defines the device type values, each tagged with a
 * ResourceKeyAttribute naming a label resource.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System;

    internal struct NVbInputDevice
    {
        /// NVbInputDeviceType
        public NVbInputDeviceType type;
        
        /// int
        public int count;
    }

    /// <summary>
    /// NVB_NO_PREFERENCE is 0, so a zero-initialized play request or device entry defaults to it.
    /// </summary>
    [Flags]
    internal enum NVbInputDeviceType
    {
        /// NVB_NO_PREFERENCE -> 0
        NVB_NO_PREFERENCE = 0,

        /// NVB_DEVICE_MOUSE -> 1
        [GFEClientControls.ResourceKeyAttribute("Label_Mouse", 0)]
        NVB_DEVICE_MOUSE = 1,

        /// NVB_DEVICE_KEYBOARD -> 2
        [GFEClientControls.ResourceKeyAttribute("Label_Keyboard", 0)]
        NVB_DEVICE_KEYBOARD = 2,

        /// NVB_DEVICE_GAMEPAD -> 3
        [GFEClientControls.ResourceKeyAttribute("Label_Gamepad", 0)]
        NVB_DEVICE_GAMEPAD = 3,

        /// NVB_DEVICE_TOUCHSCREEN -> 4
        [GFEClientControls.ResourceKeyAttribute("Label_Touchscreen", 0)]
        NVB_DEVICE_TOUCHSCREEN = 4,

        /// NVB_DEVICE_MOUSEKEYBOARD -> 10
        [GFEClientControls.ResourceKeyAttribute("Label_MouseKeyboard", 0)]
        NVB_DEVICE_MOUSEKEYBOARD = 10,
    }
    
}
