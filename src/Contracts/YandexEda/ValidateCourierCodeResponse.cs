/*
 * Reads the validation reply: is_valid maps onto IsValid, which stays false when the field is
 * absent.
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda
{
    [DataContract]
    public class ValidateCourierCodeResponse
    {
        [DataMember(Name = "is_valid")]
        public bool IsValid { get; set; }
    }
}
