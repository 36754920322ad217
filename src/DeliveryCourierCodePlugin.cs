/*
 * Entry point of the plug-in: the constructor registers every service as a singleton in the shared
 * container and resolves the log and the service factory, and the two methods answer the host
 * through them. Courier-code checks go through CourierCodeService, and a failure is logged here
 * before it reaches the host.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Brarovo.Front.Api.DeliveryCourierCode.Core.Configs;
using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;
using Brarovo.Front.Api.DeliveryCourierCode.Interfaces;
using Brarovo.Front.Api.DeliveryCourierCode.Services;

namespace Brarovo.Front.Api.DeliveryCourierCode
{
    /// <summary>
    /// The class that the host creates when it loads the plug-in.
    /// </summary>
    public sealed class DeliveryCourierCodePlugin
    {
        private readonly IServiceFactory serviceFactory;
        private readonly ILogDeliveryCourierCodePlugin log;

        public DeliveryCourierCodePlugin()
        {
            var container = ContainerService.Instance;
            container.Register<ILogDeliveryCourierCodePlugin, LogDeliveryCourierCodePlugin>().AsSingleton();
            container.Register<IConfigService>(() => new ConfigService()).AsSingleton();
            container.Register<IHttpCallService, HttpCallService>().AsSingleton();
            container.Register<IAuthorizationService, AuthorizationService>().AsSingleton();
            container.Register<ICourierCodeService, CourierCodeService>().AsSingleton();
            container.Register<IServiceFactory, ServiceFactory>().AsSingleton();

            log = container.Resolve<ILogDeliveryCourierCodePlugin>();
            serviceFactory = container.Resolve<IServiceFactory>();
            // The result is dropped; the config is read once while the host creates the plug-in,
            // not first at the first order.
            serviceFactory.ConfigService.GetConfig();
        }

        public bool IsDeliveryServiceOrder(string orderSourceName)
        {
            // List entries are trimmed but the argument is not, and the match is exact and
            // case-sensitive: with "delivery_club, pickup", "pickup" matches while " pickup" and
            // "Delivery_club" do not. A null argument never matches.
            return serviceFactory.ConfigService.GetConfig().OrderSourceNames
                                 .Split(',')
                                 .Any(name => name.Trim() == orderSourceName);
        }

        public async Task<bool> ValidateCourierCode(Guid orderId, string code)
        {
            try
            {
                return (await serviceFactory.CourierCodeService.Validate(orderId, code).ConfigureAwait(false)).IsValid;
            }
            catch(Exception exception)
            {
                // Rethrown with a bare throw, so the host gets the original exception and stack
                // trace.
                log.Error($"Couldn't validate courier code for order {orderId}.", exception);
                throw;
            }
        }
    }
}
