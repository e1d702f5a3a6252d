/*
 * Content type and extra HTTP headers to apply to auth requests.
 */
using System.Net;

namespace NVIDIA.GridService.Authentication
{
    public interface IOAuthConfiguration
    {
        string ContentType { get; }

        WebHeaderCollection Headers { get; }
    }
}
