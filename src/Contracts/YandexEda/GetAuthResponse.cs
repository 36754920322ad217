/*
 * Receives the access token reply; data contract names map snake_case fields onto properties, and
 * none is marked required, so absent fields keep their defaults.
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda
{
    [DataContract]
    public class GetAuthResponse
    {
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "expires_in")]
        public int ExpiresIn { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }
    }
}
