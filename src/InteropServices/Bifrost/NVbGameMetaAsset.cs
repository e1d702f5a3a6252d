/*
 * One localized asset entry for a game in native layout: ANSI strings for language, content type,
 * subtype and description, inline image and video assets, then a count and a pointer to that many
 * thumbnails.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// thumbnails is a raw pointer, so reading it means stepping numThumbnails times by the
    /// marshalled size of NVbImageAsset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbGameMetaAsset
    {
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string languageCode;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string contentType;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string subType;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string textDescription;
        
        /// NVbImageAsset
        public NVbImageAsset imageAsset;
        
        /// NVbVideoAsset
        public NVbVideoAsset videoAsset;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int numThumbnails;
        
        /// NVbImageAsset*
        public IntPtr thumbnails;
    }
}
