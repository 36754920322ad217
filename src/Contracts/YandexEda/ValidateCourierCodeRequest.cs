/*
 * Wraps the courier code sent for validation, serialized under the member name "code".
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda
{
    [DataContract]
    public class ValidateCourierCodeRequest
    {
        [DataMember(Name = "code")]
        public string Code { get; init; }
    }
}
