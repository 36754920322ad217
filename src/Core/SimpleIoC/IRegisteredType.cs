/*
 * Lets a registration choose its lifetime: one shared instance or one per scope.
 */
namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    public interface IRegisteredType
    {
        void AsSingleton();
        
        void PerScope();        
    }
}
