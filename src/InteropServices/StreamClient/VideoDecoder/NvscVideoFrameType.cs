namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    /// <summary>
    /// Represents the type of the video frame.
    /// </summary>
    internal enum NvscVideoFrameType
    {
        /// <summary>
        /// Indicates the invalid type.
        /// </summary>
        NVSC_FT_INVALID = -1,

        /// <summary>
        /// Indicates the video header type.
        /// </summary>
        NVSC_FT_HEADER = 0,

        /// <summary>
        /// Indicates the video frame containing entirely IDR blocks.
        /// </summary>
        NVSC_FT_INTRA,

        /// <summary>
        /// Indicates the video frame containing regular blocks.
        /// </summary>
        NVSC_FT_INTRA_REFRESH,

        /// <summary>
        /// Indicates the video frame containing a mix of reference and intra-refresh slices.
        /// </summary>
        NVSC_FT_REF_PIC_INTRA,

        /// <summary>
        /// Indicates the video frame containing progressively encoded frame.
        /// </summary>
        NVSC_FT_PROGRESSIVE,

        /// <summary>
        /// Indicates how many modes are there.
        /// </summary>
        NVSC_FT_NUM_TYPES,
    }
}
