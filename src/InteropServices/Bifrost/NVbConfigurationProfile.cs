/*
 * Picks the gaming or professional profile, whose values 0 and 1 match the native enum.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    internal enum NVbConfigurationProfile
    {
        /// NVB_PROFILE_GAMING -> 0
        NVB_PROFILE_GAMING = 0,

        /// NVB_PROFILE_PROFESSIONAL -> 1
        NVB_PROFILE_PROFESSIONAL = 1,
    }
}
