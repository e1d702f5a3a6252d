namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A method to release a decode video unit.
    /// </summary>
    /// <param name="videoDecodeUnit">Decode video unit.</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void ReleaseDecodeVideoUnitDelegate(NvscVideoDecodeUnit videoDecodeUnit);
}
