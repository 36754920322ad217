/*
 * Maps each service type to a factory and a lifetime, and builds services through scopes. A scope
 * looks the type up in the shared registrations: transients are built on every call, per-scope
 * instances are kept in the asking scope, and singletons are kept in the root scope whatever scope
 * asked. Constructor arguments come from the asking scope. The lifetime is read on every resolve,
 * so AsSingleton or PerScope called on Register's result takes effect at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    /// <summary>
    /// The container is its own root scope. A scope keeps its per-scope instances; singletons are
    /// kept by the root scope, so every scope shares them.
    /// </summary>
    public class Container : IContainer
    {
        /// <summary>
        /// Registering a type again replaces its entry, and cached instances are keyed by the old
        /// RegisteredType, so the next resolve builds a new instance.
        /// </summary>
        private readonly ConcurrentDictionary<Type, RegisteredType> registrations = new ConcurrentDictionary<Type, RegisteredType>();
        private readonly Scope root;

        public Container()
        {
            root = new Scope(this);
        }

        public IRegisteredType Register(Type @interface, Func<object> factory)
        {
            // The factory ignores the scope, so it gets no dependencies from the container.
            return registrations[@interface] = new RegisteredType(_ => factory());
        }

        public IRegisteredType Register(Type @interface, Type implementation)
        {
            return registrations[@interface] = new RegisteredType(scope => Create(implementation, scope));
        }

        public IScope CreateScope() => new Scope(this);

        /// <summary>
        /// Per-scope types resolved here are kept by the root scope, so they live as long as
        /// singletons.
        /// </summary>
        public object GetService(Type serviceType) => root.GetService(serviceType);

        public void Dispose() => root.Dispose();

        /// <summary>
        /// Builds the type through its public constructor, each parameter resolved from the scope.
        /// </summary>
        private static object Create(Type implementation, IScope scope)
        {
            // Single throws InvalidOperationException unless the type has exactly one public
            // constructor; a parameter of an unregistered type receives null.
            var constructor = implementation.GetConstructors().Single();
            return constructor.Invoke(constructor.GetParameters().Select(parameter => scope.GetService(parameter.ParameterType)).ToArray());
        }

        private enum Lifetime
        {
            Transient,
            PerScope,
            Singleton
        }

        private sealed class RegisteredType : IRegisteredType
        {
            public RegisteredType(Func<IScope, object> factory)
            {
                Factory = factory;
            }

            public Func<IScope, object> Factory { get; }

            /// <summary>
            /// Left unset, this is Transient, the enum's first value.
            /// </summary>
            public Lifetime Lifetime { get; private set; }

            public void AsSingleton() => Lifetime = Lifetime.Singleton;

            public void PerScope() => Lifetime = Lifetime.PerScope;
        }

        private sealed class Scope : IScope
        {
            private readonly Container container;
            private readonly Dictionary<RegisteredType, object> instances = new Dictionary<RegisteredType, object>();

            public Scope(Container container)
            {
                this.container = container;
            }

            /// <summary>
            /// An unregistered type gives null, as IServiceProvider does.
            /// </summary>
            public object GetService(Type serviceType)
            {
                if(!container.registrations.TryGetValue(serviceType, out var registered))
                {
                    return null;
                }

                switch(registered.Lifetime)
                {
                    case Lifetime.Singleton:
                        // The root keeps the instance even when a child scope asks, so all scopes
                        // share it, and disposing a child scope leaves it alone.
                        return container.root.Instance(registered);
                    case Lifetime.PerScope:
                        return Instance(registered);
                    default:
                        return registered.Factory(this);
                }
            }

            /// <summary>
            /// Only instances this scope kept are disposed; transients are never tracked, so
            /// whoever resolved them disposes them.
            /// </summary>
            public void Dispose()
            {
                lock(instances)
                {
                    foreach(var instance in instances.Values.OfType<IDisposable>())
                    {
                        instance.Dispose();
                    }

                    instances.Clear();
                }
            }

            private object Instance(RegisteredType registered)
            {
                lock(instances)
                {
                    if(!instances.TryGetValue(registered, out var instance))
                    {
                        // The factory runs inside the lock, so two threads asking one scope for
                        // the same type get one instance.
                        instances[registered] = instance = registered.Factory(this);
                    }

                    return instance;
                }
            }
        }
    }
}
