using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// The plugins discovered in a set of assemblies
	/// </summary>
	public class PluginCatalog : IPluginCatalog, IDisposable
	{
		/// <summary>
		/// One container for each assembly that holds plugins
		/// </summary>
		private readonly List<PluginContainer> m_Containers = new List<PluginContainer>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Assemblies">The assemblies to search for plugins</param>
		/// <exception cref="PluginDiscoveryException">Discovery failed in an assembly marked as a plugin container</exception>
		public PluginCatalog(params Assembly[] Assemblies)
		{
			foreach (Assembly assembly in Assemblies)
			{
				PluginContainer Container = Discover(assembly);
				if (Container != null)
					m_Containers.Add(Container);
			}
		}

		/// <summary>
		/// Finds the plugins of an assembly
		/// </summary>
		/// <returns>The container, or null if the assembly holds no plugins</returns>
		private static PluginContainer Discover(Assembly assembly)
		{
			PluginContainer Container = new PluginContainer(assembly);
			try
			{
				foreach (Type t in assembly.GetExportedTypes())
				{
					if (t.IsClass && !t.IsAbstract && (t.GetCustomAttribute<PluginAttribute>(false) is PluginAttribute attrib))
						Container.Add(new PluginItem(t, attrib));
				}
			}
			catch (Exception ex)
			{
				Container.Dispose();

				// Only an assembly that declares itself a container reports discovery errors
				if (assembly.GetCustomAttribute<PluginContainerAttribute>()?.Enabled == true)
					throw new PluginDiscoveryException(assembly.FullName, ex);

				return null;
			}

			if (Container.IsEmpty)
			{
				Container.Dispose();
				return null;
			}

			return Container;
		}

		/// <summary>
		/// Creates, once, each plugin that implements the interface and returns the instances
		/// </summary>
		public IEnumerable<TInterface> SelectEnabledPlugins<TInterface>() where TInterface : class
		{
			foreach (PluginContainer Container in m_Containers)
			{
				foreach (PluginItem Item in Container.Plugins)
				{
					if (typeof(TInterface).IsAssignableFrom(Item.Implementation))
					{
						Item.Create();
						yield return Item.GetInstance<TInterface>();
					}
				}
			}
		}

		/// <summary>
		/// Disposes of the containers and their plugins
		/// </summary>
		public void Dispose()
		{
			m_Containers.ForEach(x => x.Dispose());
			m_Containers.Clear();
		}
	}
}
