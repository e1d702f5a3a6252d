/*
 * Stream transport choice, where 0 leaves it to the default and 1 and 2 select TCP or UDP.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    internal enum NVbTransportProtocol
    {
        /// NVB_TRANSPORT_DEFAULT -> 0
        NVB_TRANSPORT_DEFAULT = 0,

        /// NVB_TRANSPORT_TCP -> 1
        NVB_TRANSPORT_TCP = 1,

        /// NVB_TRANSPORT_UDP -> 2
        NVB_TRANSPORT_UDP = 2,
    }
}
