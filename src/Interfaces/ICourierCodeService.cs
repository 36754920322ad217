/*
 * Declares asynchronous validation of a courier code for an order identified by Guid, returning
 * the parsed response.
 */
using System;
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Contracts.YandexEda;

namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    internal interface ICourierCodeService
    {
        Task<ValidateCourierCodeResponse> Validate(Guid orderId, string code);
    }
}
