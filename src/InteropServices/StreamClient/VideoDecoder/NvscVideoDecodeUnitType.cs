namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    /// <summary>
    /// Represents a video decode unit type.
    /// </summary>
    internal enum NvscVideoDecodeUnitType
    {
        /// <summary>
        /// Indicates the invalid decode unit type.
        /// </summary>
        NVSC_DU_INVALID = -1,

        /// <summary>
        /// Indicates the decode unit type is a slice (a portion of Encoded Frame).
        /// </summary>
        NVSC_DU_SLICE = 0,

        /// <summary>
        /// Indicates the decode unit type is a frame (a complete Encoded Frame).
        /// </summary>
        NVSC_DU_FRAME,

        /// <summary>
        /// Indicates how many modes are there.
        /// </summary>
        NVSC_DU_NUM_TYPES,
    }
}
