/*
 * Declares a generic asynchronous POST: TObjectToSerialize is the body type, TResult is the reply
 * type, and the media type defaults to JSON.
 */
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Services;

namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    internal interface IHttpCallService
    { 
        Task<TResult> PostAsync<TResult, TObjectToSerialize>(
            TObjectToSerialize objectToSerialize,
            string endpoint,
            string mediaType = MediaTypeNames.ApplicationJson);
    }
}
