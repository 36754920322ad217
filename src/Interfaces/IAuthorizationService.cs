/*
 * Declares token handling: an async Authorize, the current AuthorizationToken, and DropTokenCache
 * to discard the cached token.
 */
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Model;

namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    internal interface IAuthorizationService
    {
        AuthorizationToken AuthorizationToken { get; }

        Task Authorize();

        void DropTokenCache();
    }
}
