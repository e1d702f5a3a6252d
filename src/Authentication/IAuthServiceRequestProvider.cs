/*
 * Contract for sending raw bytes to an auth endpoint under the configured content settings,
 * returning response bytes in a request result.
 */
namespace NVIDIA.GridService.Authentication
{
    using System.Security.Authentication;
    
    public interface IAuthServiceRequestProvider
    {
        RequestResult<byte[]> RequestResponse(
            NVIDIA.GridService.EndPoint.IAuthServiceEndPoint endPoint, IOAuthConfiguration config,
            byte[] data, int timeout = int.MinValue);
    }
}
