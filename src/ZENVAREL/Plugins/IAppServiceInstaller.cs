using ZENVAREL.Services;

namespace ZENVAREL.Plugins;

/// <summary>
/// Definition of the Service Interface that must be implemented by a service host
/// </summary>
public interface IAppServiceInstaller
{
    /// <summary>
    /// The host passes its container so the installer can register services on it.
    /// </summary>
    void InstallApplicationService(IAppServiceContainer Container);
}
