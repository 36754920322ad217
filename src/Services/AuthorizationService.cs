/*
 * Obtains and caches the token for the delivery service's API. Authorize posts the configured
 * client id and secret as form fields only when no token is cached or it has expired;
 * CourierCodeService calls it before each check and calls DropTokenCache when the token is
 * refused, and HttpCallService reads AuthorizationToken to sign requests.
 */
using System;
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;
using Brarovo.Front.Api.DeliveryCourierCode.Model;

namespace Brarovo.Front.Api.DeliveryCourierCode.Services
{
    internal sealed class AuthorizationService : IAuthorizationService
    {
        private readonly IServiceFactory serviceFactory;

        public AuthorizationService(IServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;
        }

        public AuthorizationToken AuthorizationToken { get; private set; }

        /// <summary>
        /// Keeps the cached token until it expires. The expiry counts from when the token was asked
        /// for, so it never lies past the service's own.
        /// </summary>
        public async Task Authorize()
        {
            // The comparison is strict, so at the expiry instant a new token is fetched; an
            // ExpiresIn of 0 makes every call fetch again.
            if(AuthorizationToken != null && DateTime.UtcNow < AuthorizationToken.ExpiresAtUtc)
            {
                return;
            }

            // Example: asked at t and answered at t+2 s with ExpiresIn 3600, the token expires at
            // t+3600, not t+3602.
            var requestedAtUtc = DateTime.UtcNow;
            var config = serviceFactory.ConfigService.GetConfig();
            var response = await serviceFactory.HttpCallService.PostAsync<GetAuthResponse, GetAuthRequest>(
                               new GetAuthRequest { ClientId = config.ClientId, ClientSecret = config.ClientSecret },
                               RouteNames.GetAuth,
                               MediaTypeNames.ApplicationFormUrlEncoded).ConfigureAwait(false);

            AuthorizationToken = new AuthorizationToken
                                 {
                                     AccessToken = response.AccessToken,
                                     TokenType = response.TokenType,
                                     ExpiresAtUtc = requestedAtUtc.AddSeconds(response.ExpiresIn)
                                 };
        }

        public void DropTokenCache() => AuthorizationToken = null;
    }
}
