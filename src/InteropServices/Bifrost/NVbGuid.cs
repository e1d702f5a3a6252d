/*
 * A GUID string copied inline as 37 ANSI characters, 36 for the text plus the terminating null.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
    internal struct NVbGuid
    {
        /// char[37]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=37)]
        public string data;
    }

}
