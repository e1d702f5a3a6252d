/*
 * Runs the requester's blocking login and refresh calls as pool tasks, and holds the grant types,
 * form content type and client id and secret that every token request shares. It also loads a
 * server certificate from the application folder, which ValidateRemoteCertificate compares with
 * the certificate the server presents. Init must run before ValidateRemoteCertificate, because the
 * validator reads the certificate that Init stores.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NVIDIA.GridService.Authentication
{
	public static class AuthServiceExtension
	{
		private const string	CERTIFICATE_RELATIVE_PATH = "Certificate\\Asgard.cer";

		internal static readonly string	DefaultClientId			= "YOUR_CLIENT_ID";
		internal static readonly string	DefaultClientSecret		= "YOUR_CLIENT_SECRET";
		internal static readonly string	AccessTokenGrantType	= "password";
		internal static readonly string	RefreshTokenGrantType	= "refresh_token";
		internal static readonly string	ContentType				= "application/x-www-form-urlencoded;charset=UTF-8";

		/// <summary>
		/// Only Init sets this, and every later call to ValidateRemoteCertificate reads it.
		/// </summary>
		private static X509Certificate2	publicServerKeyOnClient;

		#region Public Methods

		public static Task<IOAuthToken> RequestLoginAsync(this IAuthServiceRequester requester, ICredential credential)
		{
			// The blocking AcquireTask runs on a pool thread, and the task's result is its token.
			// An exception thrown there comes back when the task is awaited or its Result is read.
			return Task.Factory.StartNew(() =>
			{
				Thread.CurrentThread.IsBackground = true;
				return requester.AcquireTask(credential);
			});
		}

		public static Task<IOAuthToken> RequestRefreshAsync(this IAuthServiceRequester requester, IOAuthToken token)
		{
			return Task.Factory.StartNew(() =>
			{
				Thread.CurrentThread.IsBackground = true;
				return requester.RefreshTask(token);
			});
		}

		#endregion

		#region Internal Methods

		internal static string EncodeToBase64(this string toEncode)
		{
			// ASCII turns each non-ASCII character into '?'. For example, "ab:cd" encodes to
			// "YWI6Y2Q=".
			byte[] bytes = Encoding.ASCII.GetBytes(toEncode);
			return Convert.ToBase64String(bytes);
		}

		[Obsolete]
		internal static bool ValidateRemoteCertificate(object			sender,			// ReSharper disable once SuggestBaseTypeForParameter
													   X509Certificate	certificate,	// ReSharper disable once SuggestBaseTypeForParameter
													   X509Chain		chain,
													   SslPolicyErrors	policyErrors)
		{
			var certificate2 = certificate as X509Certificate2;
			var serverHashKey = publicServerKeyOnClient.GetCertHashString();
			var clientHashKey = string.Empty;

			if (certificate2 != null)
			{
				clientHashKey = certificate2.GetCertHashString();
			}

			// Accepts when the thumbprints match or the platform found no policy errors. If the
			// certificate is not an X509Certificate2, clientHashKey stays empty, so only the
			// second test can pass.
			return serverHashKey == clientHashKey || policyErrors == SslPolicyErrors.None;
		}

		[Obsolete]
		internal static void Init()
		{
			// The public key of the authentication server is deployed in the application folder,
			// so it can be used to verify the OAuth server.
			var certFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CERTIFICATE_RELATIVE_PATH);

			// Throws when the file is missing, which leaves publicServerKeyOnClient unset.
			if (!File.Exists(certFileName))
			{
				var message = string.Format("Cannot find public server certificate on client machine: {0}", certFileName);
				throw new Exception(message);
			}

			publicServerKeyOnClient = new X509Certificate2(certFileName);
		}
        #endregion
    }
}
