/*
 * Native log severity, rising from debug at 0 to error at 3, so a higher value is more severe.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    internal enum NVbLogLevel
    {
        /// NVB_LL_DEBUG -> 0
        NVB_LL_DEBUG = 0,

        /// NVB_LL_INFO -> 1
        NVB_LL_INFO = 1,

        /// NVB_LL_WARNING -> 2
        NVB_LL_WARNING = 2,

        /// NVB_LL_ERROR -> 3
        NVB_LL_ERROR = 3,
    }
}
