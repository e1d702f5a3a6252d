/*
 * A service endpoint with an optional port, where null means none is set.
 */
namespace NVIDIA.GridService.EndPoint
{
    public interface IGridServiceEndPoint : IServiceEndPoint
    {
        int? Port { get; }
    }
}
