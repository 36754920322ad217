/*
 * Sends one POST to the delivery service and turns the answer into a result or an exception. The
 * body is the object serialized with Json.NET, sent as JSON or as form fields, and a cached token
 * goes into the Authorization header. The base address and the token are read on every call, so
 * changes to either apply to the next request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Exceptions;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.DeliveryCourierCode.Services
{
    internal sealed class HttpCallService : IHttpCallService
    {
        /// <summary>
        /// One static client serves every call, so its connections are reused.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        private readonly IServiceFactory serviceFactory;

        public HttpCallService(IServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;
        }

        /// <summary>
        /// The endpoint is taken relative to the config's base address. A 401 throws
        /// UnauthorizedExceptionResult, any other error answer HttpRequestException, each with the
        /// answer's error_message.
        /// </summary>
        public async Task<TResult> PostAsync<TResult, TObjectToSerialize>(
            TObjectToSerialize objectToSerialize,
            string endpoint,
            string mediaType = MediaTypeNames.ApplicationJson)
        {
            var baseAddress = new Uri(serviceFactory.ConfigService.GetConfig().YandexEdaBaseAddress);
            var json = JsonConvert.SerializeObject(objectToSerialize);
            // An endpoint starting with a slash replaces any path of the base address. Form
            // content goes through JSON into a string dictionary, so the object must serialize to
            // a flat object of simple values.
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(baseAddress, endpoint))
                          {
                              Content = mediaType == MediaTypeNames.ApplicationFormUrlEncoded
                                  ? new FormUrlEncodedContent(JsonConvert.DeserializeObject<Dictionary<string, string>>(json))
                                  : new StringContent(json, Encoding.UTF8, mediaType)
                          };

            var token = serviceFactory.AuthorizationService.AuthorizationToken;
            if(token != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue(token.TokenType, token.AccessToken);
            }

            using(request)
            using(var response = await Client.SendAsync(request).ConfigureAwait(false))
            {
                // The body is read before the status check so that error answers can supply their
                // message.
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if(response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<TResult>(body);
                }

                // An empty error body deserializes to null, and the status line's reason phrase is
                // used instead.
                var message = JsonConvert.DeserializeObject<HttpCallException>(body)?.ErrorMessage ?? response.ReasonPhrase;
                if(response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedExceptionResult(message);
                }

                throw new HttpRequestException(message);
            }
        }
    }
}
