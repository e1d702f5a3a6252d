/*
 * A user id with its password, the password kept as a SecureString.
 */
using System.Security;

namespace NVIDIA.GridService.Authentication
{
    public interface ICredential
    {
        #region Properties

        string UserId { get; }

        SecureString Password { get; }

        #endregion
    }
}
