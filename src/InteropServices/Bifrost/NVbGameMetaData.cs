/*
 * A localized key-value metadata entry for a game, with a pointer to numRelatedAssets
 * NVbGameMetaAsset records that must be read one by one from native memory.
 */
using System;
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbGameMetaData
    {
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string languageCode;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string metaDataKey;
        
        /// char*
        [MarshalAs(UnmanagedType.LPStr)]
        public string value;
        
        /// unsigned int
        [MarshalAs(UnmanagedType.U4)]
        public int numRelatedAssets;
        
        /// NVbGameMetaAsset*
        public IntPtr relatedAssets;
    }
}
