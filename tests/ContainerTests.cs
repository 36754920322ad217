/*
 * Checks the three lifetimes and constructor injection against the shared container; using
 * disposes both scopes at the end.
 */
using Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC;

// Every test goes through the one process-wide container, so none run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brarovo.Front.Api.DeliveryCourierCode.Tests;

public class ContainerTests
{
    private class Dependency;

    private class Service(Dependency dependency)
    {
        public Dependency Dependency { get; } = dependency;
    }

    [Fact]
    public void Lifetimes_and_constructor_parameters()
    {
        var container = ContainerService.Instance;
        // Service gets no lifetime, so it is transient, and its constructor takes the per-scope
        // Dependency from the asking scope.
        container.Register<Dependency>().PerScope();
        container.Register<Service>();
        container.Register<object>(() => new object()).AsSingleton();

        using var first = container.CreateScope();
        using var second = container.CreateScope();
        var service = first.Resolve<Service>();

        Assert.NotSame(service, first.Resolve<Service>());
        Assert.Same(service.Dependency, first.Resolve<Dependency>());
        Assert.NotSame(service.Dependency, second.Resolve<Dependency>());
        // A singleton is one instance whether the container or a scope is asked.
        Assert.Same(container.Resolve<object>(), second.Resolve<object>());
    }
}
