/*
 * Declares one access point exposing the config, authorization, courier code and HTTP call
 * services as properties.
 */
namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    internal interface IServiceFactory
    {
        IConfigService ConfigService { get; }
        
        IAuthorizationService AuthorizationService { get; }

        ICourierCodeService CourierCodeService { get; }
        
        IHttpCallService HttpCallService { get; } 
    }
}
