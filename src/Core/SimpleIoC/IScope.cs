/*
 * Resolves services as an IServiceProvider and, when disposed, disposes the instances it kept.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Core.SimpleIoC
{
    public interface IScope : IServiceProvider, IDisposable
    {
    }
}
