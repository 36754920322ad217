/*
 * Registers services by implementation type or by factory and creates scopes; resolving is
 * inherited from IScope.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    public interface IContainer : IScope
    {
        IRegisteredType Register(Type @interface, Func<object> factory);
        
        IRegisteredType Register(Type @interface, Type implementation);

        IScope CreateScope();
    }
}
