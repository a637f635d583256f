/*
 * A service provider that also accepts registrations of typed service instances.
 */
namespace ZENVAREL.Services;

using System;

public interface IAppServiceContainer : IServiceProvider
{
    void RegisterService<T>(T instance);
}
