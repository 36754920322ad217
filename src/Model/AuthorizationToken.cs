using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Model
{
    /// <summary>
    /// What Authorize keeps from a GetAuthResponse, with its lifetime turned into an absolute
    /// expiry time.
    /// </summary>
    internal sealed class AuthorizationToken
    {
        public string AccessToken { get; init; }

        public string TokenType { get; init; }

        public DateTime ExpiresAtUtc { get; init; }
    }
}
