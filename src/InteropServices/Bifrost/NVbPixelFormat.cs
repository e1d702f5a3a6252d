/*
 * Pixel format choice whose single value, RGB32, is 0.
 */
using System;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [Flags]
    internal enum NVbPixelFormat
    {
        NVB_FORMAT_RGB32,
    }
}
