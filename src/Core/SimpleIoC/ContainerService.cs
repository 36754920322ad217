/*
 * Exposes a shared container, created on first access of Instance and reused afterwards.
 */
namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    public static class ContainerService
    {
        private static IContainer _container;

        public static IContainer Instance => _container ??= new Container();
    }
}
