/*
 * Builds OAuth token requests as form-encoded bodies with a Basic authorization header, sends them
 * through the injected provider, and reads the JSON reply into an OAuthToken. AcquireTask uses the
 * password grant with the user's credential, and RefreshTask uses the refresh-token grant. Both
 * block the calling thread, and the async wrappers in AuthServiceExtension run them on the pool. A
 * failed request gives a token whose parts are empty, so callers check IsValid; a malformed body
 * on a successful reply still throws from the serializer.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using log4net;
using NVIDIA.GridService;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.EndPoint;

namespace NVIDIA.GridService.Authentication
{
	public abstract class AuthServiceRequesterBase : IAuthServiceRequester
	{
		/// <summary>
		/// Provider is fixed at construction, while EndPoint can be reassigned between calls.
		/// </summary>
		protected readonly IAuthServiceRequestProvider Provider;

		public abstract IOAuthToken			AcquireTask(ICredential credential);
		public abstract IOAuthToken			RefreshTask(IOAuthToken token);

		protected AuthServiceRequesterBase(IAuthServiceRequestProvider provider, IAuthServiceEndPoint endPoint)
		{
			Provider = provider;
			EndPoint = endPoint;
		}

		public IAuthServiceEndPoint	EndPoint { get; set; }
	}

	public sealed class AuthServiceRequester : AuthServiceRequesterBase
	{
		private static readonly ILog Logger = LogManager.GetLogger("GridClientLogger");

		public AuthServiceRequester(IAuthServiceRequestProvider provider, IAuthServiceEndPoint endPoint) :
			base(provider, endPoint)
		{
		}

		public override IOAuthToken AcquireTask(ICredential credential)
		{
			var oauthConfig = new OAuthConfiguration
			{
				GrantType = AuthServiceExtension.AccessTokenGrantType,
				ContentType = AuthServiceExtension.ContentType
			};

			// Like this example OAuth request, most oauth server setup with basic authentication to protect APIs. So need
			// set the Header which is required by authentication server.
			//
			//	curl -X POST -vu <client-id>:<client-secret> https://api.twitter.com/oauth2/token -d 'grant_type=client_credentials'\\
			//
			// Encoding client id and client secret via BASE64 into authentication header.
			var base64Key = string.Format("{0}:{1}", AuthServiceExtension.DefaultClientId,
															AuthServiceExtension.DefaultClientSecret).EncodeToBase64();

			// The header is "Basic " plus the base64 of "id:secret"; for example, id "ab" and
			// secret "cd" give "Basic YWI6Y2Q=".
			oauthConfig.Headers = new WebHeaderCollection()
									{
										{ "Authorization", string.Format("Basic {0}", base64Key) }
									};

			// Each value is percent-escaped so that '&' or '=' cannot split the form, e.g. "a&b"
			// becomes "a%26b". A null UserId sends an empty username, but a null Password throws
			// ArgumentNullException from GetUnsecureString.
			var oauthQuery = string.Format("grant_type={0}&username={1}&password={2}",
										   oauthConfig.GrantType,
										   Uri.EscapeDataString(credential.UserId ?? string.Empty),
										   Uri.EscapeDataString(credential.Password.GetUnsecureString() ?? string.Empty));

			// The UTF8 encoding conversion from query
			// The body is UTF-8 to match the charset declared in ContentType.
			var binaryOfUtf8 = new UTF8Encoding().GetBytes(oauthQuery);

			Logger.InfoFormat("Requesting auth token from: {0}", EndPoint.GetSecuredEndPointUrl());

			// Passing int.MinValue leaves the provider's timeout at its default.
			var result = Provider.RequestResponse(EndPoint,
												oauthConfig,
												binaryOfUtf8,			// The query data
												int.MinValue);

			// Starts non-null, so a failed request skips parsing and keeps all fields null.
			var json = new OAuthTokenResponse();

			if (result.Status == RequestStatus.Success)
			{
				using (var stream = new MemoryStream(result.Result))
				{
					// ReadObject maps the JSON field names through OAuthTokenResponse's DataMember
					// names.
					json = new DataContractJsonSerializer(typeof(OAuthTokenResponse)).ReadObject(stream) as OAuthTokenResponse;
				}
			}

			// After a failed request, result.Result is the provider's empty array, so the returned
			// token has an empty raw token and null access and refresh tokens. OAuthToken turns
			// these into empty SecureStrings, so IsValid is false.
			if (json == null)
			{
				return new OAuthToken(string.Empty, string.Empty, string.Empty);
			}

			// Here we are using serialized JSON result to setup AuthToken which is a holder to keep valid user-session along the whole
			// application life-cycle. Host app MUST keep the client-session token (access-token) and user-session token (refresh-token)
			// We only keep the raw-token (the json result) for double-check..
			// Refer: http://tools.ietf.org/html/rfc6749
			return new OAuthToken(new UTF8Encoding().GetString(result.Result), json.AccessToken, json.RefreshToken);
		}

		public override IOAuthToken RefreshTask(IOAuthToken token)
		{
			var oauthConfig = new OAuthConfiguration
			{
				GrantType = AuthServiceExtension.RefreshTokenGrantType,
				ContentType = AuthServiceExtension.ContentType
			};

			// Like this example OAuth request, most oauth server setup with basic authentication to protect APIs. So need
			// set the Header which is required by authentication server.
			//
			//	curl -X POST -vu <client-id>:<client-secret> https://api.twitter.com/oauth2/token -d 'grant_type=client_credentials'\\
			//
			// Encoding client id and client secret via BASE64 into authentication header.
			var base64Key = string.Format("{0}:{1}", AuthServiceExtension.DefaultClientId,
															AuthServiceExtension.DefaultClientSecret).EncodeToBase64();

			oauthConfig.Headers = new WebHeaderCollection()
									{
										{ "Authorization", string.Format("Basic {0}", base64Key) }
									};

			// Escaped the same way as the login form, so characters such as '+' or '/' reach the
			// server as %2B and %2F.
			var oauthQuery = string.Format("grant_type={0}&refresh_token={1}",
										   oauthConfig.GrantType,
										   Uri.EscapeDataString(token.RefreshToken.GetUnsecureString() ?? string.Empty));

			// The UTF8 encoding conversion from query
			var binaryOfUtf8 = new UTF8Encoding().GetBytes(oauthQuery);

			Logger.InfoFormat("Requesting to refresh auth token from: {0}", EndPoint.GetSecuredEndPointUrl());

			var result = Provider.RequestResponse(EndPoint,
												oauthConfig,
												binaryOfUtf8,			// The query data
												int.MinValue);

			var json = new OAuthTokenResponse();
			// Uses the same handling as AcquireTask: a failed request leaves json non-null with
			// null fields, which yields an invalid token.
			if (result.Status == RequestStatus.Success)
			{
				using (var stream = new MemoryStream(result.Result))
				{
					json = new DataContractJsonSerializer(typeof(OAuthTokenResponse)).ReadObject(stream) as OAuthTokenResponse;
				}
			}

			if (json == null)
			{
				return new OAuthToken(string.Empty, string.Empty, string.Empty);
			}

			// Here we are using serialized JSON result to setup AuthToken which is a holder to keep valid user-session along the whole
			// application life-cycle. Host app MUST keep the client-session token (access-token) and user-session token (refresh-token)
			// We only keep the raw-token (the json result) for double-check..
			// Refer: http://tools.ietf.org/html/rfc6749
			return new OAuthToken(new UTF8Encoding().GetString(result.Result), json.AccessToken, json.RefreshToken);
		}
    }
}
