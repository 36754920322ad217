/*
 * Carries the client credentials sent to obtain an access token, serialized by data contract under
 * snake_case member names.
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda
{
    [DataContract]
    public class GetAuthRequest
    {
        [DataMember(IsRequired = true, Name = "client_id")]
        public string ClientId { get; init; }

        [DataMember(IsRequired = true, Name = "client_secret")]
        public string ClientSecret { get; init; }
    }
}
