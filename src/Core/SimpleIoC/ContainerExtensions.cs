/*
 * Adds generic shorthands over IContainer.Register and IScope.GetService: each turns type
 * arguments into Type objects and forwards to the two Register overloads. Register<T>() maps a
 * type to itself, the factory overload wraps the typed Func<T> in a Func<object>, and Resolve
 * casts GetService's result to T.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    public static class ContainerExtensions
    {
        public static IRegisteredType Register<T>(this IContainer container, Type type)
        {
            return container.Register(typeof(T), type);
        }

        public static IRegisteredType Register<TInterface, TImplementation>(this IContainer container) where TImplementation : TInterface
        {
            return container.Register(typeof(TInterface), typeof(TImplementation));
        }

        public static IRegisteredType Register<T>(this IContainer container, Func<T> factory)
        {
            return container.Register(typeof(T), () => factory());
        }

        public static IRegisteredType Register<T>(this IContainer container)
        {
            return container.Register(typeof(T), typeof(T));
        }

        public static T Resolve<T>(this IScope scope) => (T)scope.GetService(typeof(T));
    }
}
