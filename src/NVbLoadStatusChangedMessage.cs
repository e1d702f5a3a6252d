/*
 * Loading stages numbered 0 to 4 (connecting, queue position, configuring, game seat ready and
 * playing), with values that match the native enum.
 */
namespace NVIDIA.GridService
{
    public enum NVbLoadStatusChangedMessage
    {
        /// NVB_LSC_CONNECTING -> 0
        NVB_LSC_CONNECTING = 0,

        /// NVB_LSC_QUEUEPOSITION -> 1
        NVB_LSC_QUEUEPOSITION = 1,

        /// NVB_LSC_CONFIGURING -> 2
        NVB_LSC_CONFIGURING = 2,

        /// NVB_LSC_GAMESEATREADY -> 3
        NVB_LSC_GAMESEATREADY = 3,

        /// NVB_LSC_PLAYING -> 4
        NVB_LSC_PLAYING = 4,
    }
}
