using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// A collection of plugins
	/// </summary>
	public class PluginContainer : IDisposable
	{
		/// <summary>
		/// Whether the container is disposed
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// The assembly where plugins reside
		/// </summary>
		private readonly Assembly m_Assembly;

		/// <summary>
		/// The plugins in the assembly
		/// </summary>
		private readonly List<PluginItem> m_Plugins = new List<PluginItem>();

		/// <summary>
		/// Constructor
		/// </summary>
		internal PluginContainer(Assembly assembly)
		{
			// Every container is tied to one assembly, so a null assembly is refused here and
			// Assembly and ToString never see null.
			m_Assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
		}

		/// <summary>
		/// Disposes of the object
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_bDisposed)
			{
				if (disposing)
				{
					// Dispose of the plugins
					m_Plugins.ForEach(x => x.Dispose());
					// The list is cleared after its items are disposed, so IsEmpty reports true
					// and no disposed item stays reachable.
					m_Plugins.Clear();
				}

				m_bDisposed = true;
			}
		}

		/// <summary>
		/// Disposes of the item
		/// </summary>
		public void Dispose()
		{
			// Dispose of everything
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The assembly where plugins reside
		/// </summary>
		public Assembly Assembly
		{
			get
			{
				return m_Assembly;
			}
		}

		/// <summary>
		/// The plugins in the assembly
		/// </summary>
		public IEnumerable<PluginItem> Plugins
		{
			get
			{
				// This returns the live list, not a copy, so an Add during an enumeration breaks
				// that enumeration.
				return m_Plugins;
			}
		}

		/// <summary>
		/// Adds a plugin to the container
		/// </summary>
		internal void Add(PluginItem New)
		{
			m_Plugins.Add(New);
		}

		/// <summary>
		/// Indiciates whether there are any plugins
		/// </summary>
		internal bool IsEmpty => m_Plugins.Count == 0;

		/// <summary>
		/// Render the plugin as a string
		/// </summary>
		public override string ToString()
		{
			// Assembly.ToString supplies the full assembly name after the plugin count.
			return string.Format("{0} plugins from {1}", m_Plugins.Count, m_Assembly);
		}
	}
}
