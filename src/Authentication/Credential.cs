/*
 * Holds a user id and password for the login request; the password stays a SecureString until the
 * form body is built.
 */
using System;
using System.Security;
using System.Security.Cryptography;

namespace NVIDIA.GridService.Authentication
{
	public sealed class Credential : ICredential
	{
        public Credential(string userId, SecureString pwd)
        {
            UserId = userId;
            Password = pwd;
        }

        [Obsolete]
        public void SerializeSecureString()
        {
        }

		#region Properties

		public string		UserId { get; private set; }
		public SecureString	Password { get; private set; }
	
		#endregion
	}
}
