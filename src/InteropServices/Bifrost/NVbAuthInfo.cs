/*
 * Marshals an authentication token and its kind for the native client, the token going out as a
 * pointer to a null-terminated ANSI string and the kind as an int-sized enum.
 */
using System.Runtime.InteropServices;
using System.Security;
using NVIDIA.GridService.Authentication;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    internal struct NVbAuthInfo
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string token;
        
        public NVbAuthType type;
    }
    
    /// <summary>
    /// Two names share the value 1, so a value of 1 can't tell them apart and ToString may print
    /// either.
    /// </summary>
    internal enum NVbAuthType
    {
        /// NVB_AUTH_INVALID -> -1
        NVB_AUTH_INVALID = -1,

        /// NVB_AUTH_NONE -> 0
        NVB_AUTH_NONE = 0,

        /// NVB_AUTH_OAUTH2_PINGFEDERATE -> NVB_AUTH_OAUTH2
        NVB_AUTH_OAUTH2_PINGFEDERATE = 1,

        /// NVB_AUTH_OAUTH2 -> 1
        NVB_AUTH_OAUTH2 = 1,

        /// NVB_AUTH_USERNAME_PASSWORD -> 2
        NVB_AUTH_USERNAME_PASSWORD = 2,

        /// NVB_AUTH_LDAP -> 3
        NVB_AUTH_LDAP = 3,

        /// NVB_AUTH_OAUTH2_GOOGLE -> 4
        NVB_AUTH_OAUTH2_GOOGLE = 4,

        /// <summary>
        /// Equals one more than the highest auth value, 4.
        /// </summary>
        NVB_AUTH_NUM_TYPES = 5,
    };
}
