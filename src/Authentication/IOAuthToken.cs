/*
 * An OAuth token's refresh, access and raw forms as SecureStrings, plus a validity flag.
 */
using System.Security;

namespace NVIDIA.GridService.Authentication
{
    public interface IOAuthToken
    {
        #region Properties

        SecureString RefreshToken { get; }

        SecureString AccessToken { get; }

        SecureString RawToken { get; }

        bool IsValid { get; }

        #endregion
    }
}
