/*
 * Checks an order's courier code with the delivery service. Validate makes sure a token is cached
 * and posts the code; when the post fails with UnauthorizedExceptionResult it drops the token,
 * fetches a new one and posts once more. Post turns any HttpRequestException into
 * ValidateCourierCodeExceptionResult.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda;
using Brarovo.Front.Api.DeliveryCourierCode.Exceptions;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;

namespace Brarovo.Front.Api.DeliveryCourierCode.Services
{
    internal sealed class CourierCodeService : ICourierCodeService
    {
        private readonly IServiceFactory serviceFactory;

        public CourierCodeService(IServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;
        }

        /// <summary>
        /// A token that the service refuses is dropped, and the check tried once more with a new one.
        /// </summary>
        public async Task<ValidateCourierCodeResponse> Validate(Guid orderId, string code)
        {
            var authorizationService = serviceFactory.AuthorizationService;
            // This call is outside the try, so a refused token request, such as one with a wrong
            // client secret, reaches the caller with no retry.
            await authorizationService.Authorize().ConfigureAwait(false);

            try
            {
                return await Post(orderId, code).ConfigureAwait(false);
            }
            catch(UnauthorizedExceptionResult)
            {
                authorizationService.DropTokenCache();
                await authorizationService.Authorize().ConfigureAwait(false);
                // The retry has no handler around it, so a second refusal goes to the caller.
                return await Post(orderId, code).ConfigureAwait(false);
            }
        }

        private async Task<ValidateCourierCodeResponse> Post(Guid orderId, string code)
        {
            try
            {
                // The order id fills the {orderId} placeholder in the Guid's default form,
                // lowercase hex with hyphens; the body goes as JSON.
                return await serviceFactory.HttpCallService.PostAsync<ValidateCourierCodeResponse, ValidateCourierCodeRequest>(
                           new ValidateCourierCodeRequest { Code = code },
                           RouteNames.ValidateCourierCode.Replace("{orderId}", orderId.ToString())).ConfigureAwait(false);
            }
            catch(HttpRequestException exception)
            {
                // Only the message is kept: an error answer's error_message, or the text of a
                // transport failure.
                throw new ValidateCourierCodeExceptionResult(exception.Message);
            }
        }
    }
}
