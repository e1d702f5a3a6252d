/*
 * Copies the raw JSON reply and its access and refresh tokens into three SecureStrings, and
 * reports the token as valid only when all three are non-empty. OAuthTokenResponse maps the
 * server's JSON field names onto properties for DataContractJsonSerializer; fields missing from
 * the JSON stay null.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Security.Cryptography;

namespace NVIDIA.GridService.Authentication
{
	public sealed class OAuthToken : IOAuthToken
	{
        #region Properties

        public SecureString RawToken { get; private set; }

		public Boolean		IsValid
		{
			get
			{
				// For example, a reply without refresh_token gives a RefreshToken of length 0, so
				// IsValid is false.
				return RawToken.Length > 0 && AccessToken.Length > 0 && RefreshToken.Length > 0;
			}
		}
        public SecureString RefreshToken { get; private set; }
        public SecureString	AccessToken { get; private set; }
		
		#endregion

        public OAuthToken(String rawToken, String accessToken, String refreshToken)
		{
            RawToken = new SecureString();

            // Null, empty or whitespace-only input leaves an empty SecureString that can still be
            // written. Other input is copied character by character and then made read-only.
            if (!String.IsNullOrWhiteSpace(rawToken))
            {
                foreach (char c in rawToken)
                {
                    RawToken.AppendChar(c);
                }
                RawToken.MakeReadOnly();
            }

			AccessToken = new SecureString();
			if (!String.IsNullOrWhiteSpace(accessToken))
			{
				foreach (char c in accessToken)
				{
					AccessToken.AppendChar(c);
				}
				AccessToken.MakeReadOnly();
			}

			RefreshToken = new SecureString();
			if (!String.IsNullOrWhiteSpace(refreshToken))
			{
				foreach (char c in refreshToken)
				{
					RefreshToken.AppendChar(c);
				}
				RefreshToken.MakeReadOnly();
			}
			
		}
	}
	
	[DataContract]
	internal sealed class OAuthTokenResponse
	{
		#region Properties

		[DataMember(Name = "token_type")]
		public String TokenType { get; set; }

		[DataMember(Name = "expires_in")]
        public String ExpiresInSeconds { get; set; }

		[DataMember(Name = "refresh_token")]
        public String RefreshToken { get; set; }

		[DataMember(Name = "access_token")]
        public String AccessToken { get; set; }

		[DataMember(Name = "error")]
        public String Error { get; set; }

		[DataMember(Name = "error_description")]
        public String ErrorDescription { get; set; }

		#endregion
	}
}
