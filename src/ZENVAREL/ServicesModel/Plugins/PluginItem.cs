using System;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// A plugin found in an assembly
	/// </summary>
	public class PluginItem : IDisposable
	{
		/// <summary>
		/// Whether the item is disposed
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// The implementation type
		/// </summary>
		public Type Implementation { get; private set; }

		/// <summary>
		/// The implementation attribute
		/// </summary>
		public PluginAttribute Attribute { get; private set; }

		/// <summary>
		/// The instance of the object
		/// </summary>
		public object Instance { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tImplementation">The implementation type</param>
		/// <param name="attrib">The plugin attribute</param>
		public PluginItem(Type tImplementation, PluginAttribute attrib)
		{
			// The type and the attribute are both required, but the instance is not created here;
			// Create makes it later.
			Implementation = tImplementation ?? throw new ArgumentNullException(nameof(tImplementation));
			Attribute = attrib ?? throw new ArgumentNullException(nameof(attrib));
		}

		/// <summary>
		/// Disposes of the object
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// The guard means repeated Dispose calls dispose the instance only once.
			if (!m_bDisposed)
			{
				if (disposing)
				{
					// Dispose of the instance if it's been allocated
					if (Instance is IDisposable Disposable)
						Disposable.Dispose();
				}

				m_bDisposed = true;
			}
		}

		/// <summary>
		/// Releases resources used by the plugin
		/// </summary>
		public void Dispose()
		{
			// Dispose of everything
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Gtes the desired instance ensuring it can be casted correctly
		/// </summary>
		public T GetInstance<T>() where T : class
		{
			// This throws after disposal even though Instance still refers to the disposed object.
			if (m_bDisposed)
				throw new ObjectDisposedException(nameof(Instance));

			// The result is null when Create has not run yet or when the instance is not a T.
			return Instance as T;
		}

		/// <summary>
		/// Create an instance
		/// </summary>
		internal void Create()
		{
			if (Instance == null)
			{
				// The instance is created once, on first call. Activator needs a public
				// parameterless constructor and throws without one.
				Instance = Activator.CreateInstance(Implementation);
			}
		}

		/// <summary>
		/// Render the item as a string
		/// </summary>
		public override string ToString()
		{
			if (m_bDisposed)
				throw new ObjectDisposedException(nameof(Instance));

			return Implementation.ToString();
		}
	}
}
