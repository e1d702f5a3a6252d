/*
 * Marks an endpoint as the sign-in service's; it adds nothing to IServiceEndPoint.
 */
namespace NVIDIA.GridService.EndPoint
{
    public interface IAuthServiceEndPoint : IServiceEndPoint
    {
    }
}
