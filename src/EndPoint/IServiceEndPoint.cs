/*
 * Server name and endpoint URL, the base that grid endpoints extend.
 */
namespace NVIDIA.GridService.EndPoint
{
    public interface IServiceEndPoint
    {
        string Server { get; }

        string EndPointUrl { get; }
    }
}
