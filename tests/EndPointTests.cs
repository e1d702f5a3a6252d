/*
 * Checks how the grid and auth endpoint types build their URLs from a server and port, with
 * defaults when nothing is given and a fallback for an address that does not parse.
 */
using NVIDIA.GridService.EndPoint;
using Xunit;

namespace NVIDIA.GridService.Tests
{
    public class EndPointTests
    {
        [Fact]
        public void GridEndPointDefaultsAndUrl()
        {
            var defaults = new GridServiceEndPoint();
            Assert.Equal(EndPointExtension.DefaultGridEndPoint, defaults.Server);
            Assert.Equal(EndPointExtension.DefaultGridPort, defaults.Port);
            Assert.Equal("http://stream.service.example:443", defaults.EndPointUrl);

            // A full URL passed with a null port comes back unchanged; a bare host with a port
            // gets the https scheme and the port from the secured form.
            Assert.Equal("http://127.0.0.1", new GridServiceEndPoint("http://127.0.0.1", null).EndPointUrl);
            Assert.Equal("https://127.0.0.1:8080", new GridServiceEndPoint("127.0.0.1", 8080).GetSecuredEndPointUrl());
        }

        [Fact]
        public void AuthEndPointFallsBackForMalformedAddress()
        {
            Assert.Equal(EndPointExtension.DefaultAuthEndpoint, new AuthServiceEndPoint("not a url").EndPointUrl);
            Assert.Equal("http://127.0.0.1:9000/token", new AuthServiceEndPoint("http://127.0.0.1:9000/token").EndPointUrl);
        }
    }
}
