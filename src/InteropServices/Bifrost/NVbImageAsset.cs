/*
 * One image reference in native layout: name, URL and mouse-over text as ANSI string pointers,
 * with width and height as unsigned 32-bit values between them.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbImageAsset
    {

        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string name;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string url;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int width;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int height;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string mouseOverText;
    }
}
