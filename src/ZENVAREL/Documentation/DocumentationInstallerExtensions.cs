/*
 * Lets each enabled plugin that implements IDocInstaller add its content to one shared
 * documentation provider, in the order the catalog returns them.
 */
using System;
using ZENVAREL.ServicesModel.Plugins;

namespace ZENVAREL.Documentation
{
  public static class DocumentationInstallerExtensions
  {
    public static void RegisterDocumentation( this PluginCatalog Catalog, IDocProvider DocumentationProvider, IServiceProvider OtherServices )
    {
      foreach ( var plugin in Catalog.SelectEnabledPlugins<IDocInstaller>() )
      {
        plugin.RegisterDocumentation( DocumentationProvider );
      }
    }
  }
}
