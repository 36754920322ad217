/*
 * Reads the error_message field from a JSON error body via Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Brarovo.Front.Api.DeliveryCourierCode.Exceptions
{
    internal sealed class HttpCallException
    {
        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }
    }
}
