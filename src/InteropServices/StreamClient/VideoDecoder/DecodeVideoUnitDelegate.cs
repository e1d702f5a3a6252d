namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A method to decode video unit.
    /// </summary>
    /// <param name="userData">Client specific user specific data.</param>
    /// <param name="videoDecodeUnit">Decode video unit.</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DecodeVideoUnitDelegate(IntPtr userData, NvscVideoDecodeUnit videoDecodeUnit);
}
