/*
 * Adds or removes a component in a System.ComponentModel container, given a service provider.
 */
namespace ZENVAREL.ServicesModel.Plugins;

using System;
using System.ComponentModel;

public interface IComponentInstaller
{
    void InstallComponent(IContainer Container, IServiceProvider Services);
    void RemoveComponent(IContainer Container, IServiceProvider Services);
}
