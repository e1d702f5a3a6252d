/*
 * Endpoint value objects: a grid endpoint with a server and an optional port that forms an http
 * URL, an auth endpoint holding an absolute URL, and defaults plus an extension that upgrades an
 * endpoint URL to https.
 */
using System;
using System.Net;
namespace NVIDIA.GridService.EndPoint
{
    /// <summary>
    /// Server/Port Container used by Grid Service
    /// </summary>
    public sealed class GridServiceEndPoint : IGridServiceEndPoint
    {
        #region Constructor
        /// <summary>
        /// int.MinValue marks "not given" and selects DefaultGridPort, while an explicit null means
        /// no port, so EndPointUrl omits it.
        /// </summary>
        public GridServiceEndPoint(string server = default(string), int? port = int.MinValue)
        {
            Server = string.IsNullOrWhiteSpace(server)
                        ? EndPointExtension.DefaultGridEndPoint
                        : server;

            Port = port == int.MinValue
                        ? EndPointExtension.DefaultGridPort
                        : port;
        }
        #endregion

        #region Properties
        public string Server { get; private set; }

        public int? Port { get; private set; }

        private static readonly string ServerUrlPrefix = "http://";
        public string EndPointUrl
        {
            get
            {
                var prefix = Server.StartsWith(ServerUrlPrefix) ? string.Empty : ServerUrlPrefix;
                return Port.HasValue ? string.Format("{0}{1}:{2}", prefix, Server, Port) : string.Format("{0}{1}", prefix, Server); 
            }
        }
        #endregion
    }

    /// <summary>
    /// Server/Port Container used by Oauth Service
    /// </summary>
    public sealed class AuthServiceEndPoint : IAuthServiceEndPoint
    {
        #region Constructor
        public AuthServiceEndPoint(string server = default(string))
        {
            // A value that is blank or not a well-formed absolute URI, such as a bare host name,
            // is replaced by DefaultAuthEndpoint.
            Server = string.IsNullOrWhiteSpace(server) || !Uri.IsWellFormedUriString(server, UriKind.Absolute) ? EndPointExtension.DefaultAuthEndpoint : server;
        }
        #endregion

        #region Properties
        public string Server { get; private set; }

        public string EndPointUrl
        {
           get { return Server; }
        }
        #endregion
    }

    /// <summary>
    /// End point extensions
    /// </summary>
    public static class EndPointExtension
    {
        #region Constants
        public static readonly string DefaultGridEndPoint = "stream.service.example";

        public static readonly string DefaultAuthEndpoint = "https://account.service.example/oauth/as/token.oauth2";
        public static readonly int DefaultGridPort = 443;


        #endregion

        #region Extension

        public  static string GetSecuredEndPointUrl(this IServiceEndPoint endpoint)
        {
                return String.IsNullOrWhiteSpace(endpoint.EndPointUrl) ? endpoint.EndPointUrl : endpoint.EndPointUrl.Replace("http://", "https://");
        }

        #endregion

    }
}
