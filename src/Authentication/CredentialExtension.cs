/*
 * Copies a SecureString into a plain managed string by decrypting it into unmanaged memory,
 * reading it, then zeroing and freeing that memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace NVIDIA.GridService.Authentication
{
	public static class CredentialExtension
	{
		public static string GetUnsecureString(this SecureString secureString)
		{
			if (secureString == null)
			{
				throw new ArgumentNullException("secureString");
			}
			var unmanagedString = IntPtr.Zero;
			try
			{
				unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
				return Marshal.PtrToStringUni(unmanagedString);
			}
			finally
			{
				// Runs whether or not the read succeeds, so the unmanaged copy is always wiped;
				// the returned managed string remains in memory.
				Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
			}
		}
	}
}
