namespace ZENVAREL.ServicesModel.Plugins;

using System.Collections.Generic;

public interface IPluginCatalog
{
    /// <summary>
    /// The class constraint restricts TInterface to reference types.
    /// </summary>
    IEnumerable<TInterface> SelectEnabledPlugins<TInterface>() where TInterface : class; // must be a reference type
}
