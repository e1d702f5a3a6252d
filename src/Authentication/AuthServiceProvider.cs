/*
 * Sends one HTTP request and turns every outcome into a RequestResult that holds a status and the
 * response body bytes. The body is filled only for a 200 reply; on every other path the result
 * carries an empty array, not null. The HTTPS subclass swaps the endpoint for its secured URL and
 * then reuses the same logic. OAuthConfiguration carries the headers and content type that the
 * caller chooses.
 */
using System;
using System.IO;
using System.Net;
using NVIDIA.GridService.EndPoint;

namespace NVIDIA.GridService.Authentication
{
    internal sealed class OAuthConfiguration : IOAuthConfiguration
    {
        public string			ContentType { get; set; }
        public WebHeaderCollection	Headers { get; set; }
        public string			GrantType { get; set; }
        public string			UserName { get; set; }
        public string			Password { get; set; }
		public string			ClientId { get; set; }
        public string			ClientSecret { get; set; }
    }

    public class AuthServiceProviderHttp : IAuthServiceRequestProvider
    {
        /// <summary>
        /// A timeout of int.MinValue keeps the request's default timeout.
        /// </summary>
        public virtual RequestResult<byte[]> RequestResponse(IAuthServiceEndPoint	endPoint,
                                                             IOAuthConfiguration	config,
                                                             byte[]				data,
                                                             int					timeout = int.MinValue)
        {
            RequestStatus	status = RequestStatus.Unknown;
            byte[]			buffer = new byte[0];
            
            try
            {
                var request = WebRequest.Create(endPoint.EndPointUrl) as HttpWebRequest;
				
                if (request == null)
				{
					// Returns null, not a result, when the URL does not produce an HttpWebRequest.
					return null;
				}

				if (timeout > int.MinValue)
				{
					request.Timeout = timeout;
				}

                if (config.Headers != null)
                {
                    // Replaces the whole header collection, so the config's headers are the only
                    // custom headers sent.
                    request.Headers = config.Headers;
                }

                // Without a body, the request keeps its default method and sends no content type.
                if (data != null && data.Length > 0)
                {
                    request.Method = "POST";
                    request.ContentType = config.ContentType;
                    // ContentLength must be set before GetRequestStream, and the bytes written
                    // must match it.
                    request.ContentLength = data.Length;

                    using (var reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                    }
                }
                
				using (var response = request.GetResponse() as HttpWebResponse)
                {
					if (response == null)
					{
						status = RequestStatus.Error;
					}
					else
					{
						// GetResponse throws for error codes, so this branch only sees other
						// success codes; for example, a 204 becomes Rejected.
						if (response.StatusCode == HttpStatusCode.OK)
						{
							// The stream will be closed after Dispose, the memory stream will be also closed
							// Whereas the buffer keeps alive
							using (var stream = response.GetResponseStream())
							{
								if (stream != null)
								{
									using (var mem = new MemoryStream())
									{
										stream.CopyTo(mem);
										// ToArray copies the bytes, so buffer outlives both
										// streams.
										buffer = mem.ToArray();
									}

									status = RequestStatus.Success;
								}
							}
						}
						else
						{
							status = RequestStatus.Rejected;
						}
					}
                }
            }
            catch(WebException ex)
            {
                // An error reply holds its stream and connection until it is closed.
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }

                // A server reply such as 400 or 401 arrives here as ProtocolError, which falls to
                // default and maps to Unknown.
                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
					case WebExceptionStatus.ConnectFailure:
					case WebExceptionStatus.ConnectionClosed:
                        status = RequestStatus.NoConnection;
                        break;
                    case WebExceptionStatus.ReceiveFailure:
					case WebExceptionStatus.SendFailure:
                        status = RequestStatus.NoResponse;
                        break;
					case WebExceptionStatus.RequestCanceled:
						status = RequestStatus.Cancelled;
						break;
					case WebExceptionStatus.SecureChannelFailure:
					case WebExceptionStatus.TrustFailure:
						// Both values mean the TLS handshake or the certificate check failed.
						status = RequestStatus.AccessDenied;
						break;
					case WebExceptionStatus.Timeout:
						status = RequestStatus.Timeout;
						break;
                    case WebExceptionStatus.UnknownError:
                    default:
                        status = RequestStatus.Unknown;
                        break;
                }
            }
            // On every non-success path the buffer is still the empty array it started as.
            return new RequestResult<byte[]>(status, buffer);
        }
    }

    public class AuthServiceProviderHttps : AuthServiceProviderHttp
    {
        public override RequestResult<byte[]> RequestResponse(IAuthServiceEndPoint	endPoint,
                                                              IOAuthConfiguration	config,
                                                              byte[]				data,
                                                              int					timeout = int.MinValue)
        {
            // Wraps the secured URL in a new endpoint; config, data and timeout pass through
            // unchanged.
            return base.RequestResponse(new AuthServiceEndPoint(endPoint.GetSecuredEndPointUrl()), config, data, timeout);
        }
    }
}
