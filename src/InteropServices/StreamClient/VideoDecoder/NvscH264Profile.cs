namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    /// <summary>
    /// Represents H264 video decoding profile.
    /// </summary>
    internal enum NvscH264Profile
    {
        /// <summary>
        /// Represents a invalid choice.
        /// </summary>
        NVSC_HP_INVALID = -1,

        /// <summary>
        /// Baseline profile.
        /// </summary>
        NVSC_HP_BASELINE,

        /// <summary>
        /// Main profile.
        /// </summary>
        NVSC_HP_MAIN,

        /// <summary>
        /// High profile.
        /// </summary>
        NVSC_HP_HIGH,

        /// <summary>
        /// Indicates how many modes are there.
        /// </summary>
        NVSC_HP_NUM_TYPES,
    }
}
