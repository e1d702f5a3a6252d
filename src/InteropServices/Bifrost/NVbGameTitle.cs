/*
 * Native description of one game title, marshalled in field order. version is copied inline as a
 * fixed 16-character buffer, while the other text fields are ANSI string pointers; each of the
 * three count fields precedes a pointer to that many native records.
 */
using System;
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    /// <summary>
    /// gameControllers points to numControllers NVbInputDeviceType values, and operationalData sits
    /// inline at the end rather than behind a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbGameTitle
    {
        
        /// char[16]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
        public string version;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string gameId;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string buildId;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string publishedDate;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string internalTitle;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string releaseDate;
        
        /// unsigned short
        [MarshalAs(UnmanagedType.U2)]
        public short supportsSingleplayer;
        
        /// unsigned short
        [MarshalAs(UnmanagedType.U2)]
        public short supportsMultiplayer;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int numTitleAssets;
        
        /// NVbGameTitleAsset*
        public IntPtr gameTitleAssets;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int numMetaData;
        
        /// NVbGameMetaData*
        public IntPtr gameMetaData;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int numControllers;
        
        /// NVbInputDeviceType*
        public IntPtr gameControllers;
        
        /// NVbGameOperationalData
        public NVbGameOperationalData operationalData;
    }
}
