using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;

namespace Brarovo.Front.Api.DeliveryCourierCode.Services
{
    /// <summary>
    /// Each service is resolved on use, so services that call each other need not be built in order.
    /// </summary>
    internal sealed class ServiceFactory : IServiceFactory
    {
        public IConfigService ConfigService => ContainerService.Instance.Resolve<IConfigService>();

        public IAuthorizationService AuthorizationService => ContainerService.Instance.Resolve<IAuthorizationService>();

        public ICourierCodeService CourierCodeService => ContainerService.Instance.Resolve<ICourierCodeService>();

        public IHttpCallService HttpCallService => ContainerService.Instance.Resolve<IHttpCallService>();
    }
}
