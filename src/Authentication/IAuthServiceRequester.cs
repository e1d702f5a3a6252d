/*
 * Gets OAuth tokens from credentials and refreshes existing tokens, both against the endpoint it
 * exposes.
 */
namespace NVIDIA.GridService.Authentication
{
    using NVIDIA.GridService.EndPoint;

    public interface IAuthServiceRequester
    {
        IOAuthToken AcquireTask(ICredential credential);

        IOAuthToken RefreshTask(IOAuthToken token);

        IAuthServiceEndPoint EndPoint { get; }
    }
}
