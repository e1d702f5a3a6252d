namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System;

    /// <summary>
    /// Represents the kind of stream recovery mechanism.
    /// </summary>
    [Flags]
    internal enum NvscVideoStreamRecoveryType
    {
        /// <summary>
        /// Indicates the request of IDR.
        /// </summary>
        NVSC_SR_IDR = 1,

        /// <summary>
        /// Indicates the reference invalidation.
        /// </summary>
        NVSC_SR_REFERENCE_INVALIDATION = 2,

        /// <summary>
        /// Indicates the request of intra-refresh.
        /// </summary>
        NVSC_SR_INTRA_REFRESH = 4,
    }
}
