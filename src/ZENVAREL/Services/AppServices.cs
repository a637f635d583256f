using System.Collections.Generic;
using System;
using System.Threading;

namespace ZENVAREL.Services
{
	/// <summary>
	/// Global application container registering application and technology services
	/// </summary>
	/// <remarks>
	/// The goal is to populate all the static interfaces, and never have to register with the instances directly.
	/// So for example, throughout the whole process only ever create one FileLogger and one ConsoleLogger
	/// </remarks>
	public class AppServices : IAppServiceContainer, IServiceProvider, IDisposable
	{
		/// <summary>
		/// The application identifier
		/// </summary>
		public static string Id { get; private set; }

		/// <summary>
		/// The service provider
		/// </summary>
		public static IServiceProvider Services => m_Instance;

		/// <summary>
		/// Retrieves the container
		/// </summary>
		public static IAppServiceContainer Container => m_Instance;

		/// <summary>
		/// Define the application identifier
		/// </summary>
		/// <param name="strAppId">The application identifier</param>
		/// <param name="bReplace">Set to true to replace the existing identifier</param>
		public static void SetId(string strAppId, bool bReplace = false)
		{
			// Once a non-empty id is set it can only change with bReplace. A null or empty id can
			// always be overwritten.
			if (!bReplace && !String.IsNullOrEmpty(Id))
				throw new InvalidOperationException("Application already has an id");

			Id = strAppId;
		}

		/// <summary>
		/// Registers a service interface and instance
		/// </summary>
		/// <typeparam name="T">The interface type</typeparam>
		/// <param name="instance">The instance to register</param>
		public static void Register<T>(T instance)
		{
			// Services are keyed by the static type T, not the runtime type, so an instance
			// registered as its class does not answer lookups by its interface.
			m_Instance.RegisterService(instance);
		}

		/// <summary>
		/// Removes a service
		/// </summary>
		/// <typeparam name="T">Specifies the service</typeparam>
		public static void Remove<T>()
		{
			m_Instance.RemoveService<T>();
		}

		/// <summary>
		/// Registers a service interface and instance
		/// </summary>
		/// <typeparam name="T">The interface type</typeparam>
		/// <param name="instance">The instance to register</param>
		public void RegisterService<T>(T instance)
		{
			// Null is refused because GetService uses null to mean the service is not registered.
			if (instance == null)
				throw new ArgumentNullException(nameof(instance));

			Type serviceType = typeof(T);
			// A second registration for the same T throws instead of replacing the first; Remove
			// must come first to swap a service.
			try
			{
				// Enter write
				m_Lock.EnterWriteLock();

				// Check for existing service
				if (m_RegisteredServices.ContainsKey(serviceType))
					throw new ArgumentException(serviceType.FullName + " is already present");

				// Register
				m_RegisteredServices[serviceType] = instance;
			}
			finally
			{
				// Clean up
				m_Lock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Removes a service
		/// </summary>
		/// <typeparam name="T">Specifies the service</typeparam>
		public void RemoveService<T>()
		{
			// Removing an unregistered type does nothing, and a removed instance is not disposed.
			Type serviceType = typeof(T);
			try
			{
				// Enter write
				m_Lock.EnterWriteLock();

				// Remove
				m_RegisteredServices.Remove(serviceType);
			}
			finally
			{
				// Clean up
				m_Lock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Retrieves an instance of the specified service by type T
		/// </summary>
		/// <typeparam name="T">The service type to retrieve</typeparam>
		/// <returns>The object that implements the service or null if it cannot be found</returns>
		public static T GetService<T>()
		{
			// For a value type T that is not registered this returns default(T), for example 0,
			// not null.
			object obj = m_Instance.GetService(typeof(T));
			if (obj == null)
				return default(T);

			return (T)obj;
		}

		/// <summary>
		/// Gets the required system interface. Not finding the interface throws an exception rather
		/// than returning a null
		/// </summary>
		public static T GetRequiredService<T>() where T : class
		{
			T retval = GetService<T>();
			if (retval == null)
				throw new InvalidOperationException("Unable to find required service " + typeof(T).Name);

			return retval;
		}

		/// <summary>
		/// Retrieves a service from the service provider
		/// </summary>
		/// <param name="serviceType">The service type</param>
		/// <returns>The service requested</returns>
		public object GetService(Type serviceType)
		{
			// This always reads the singleton's registry and lock, whichever instance it is called
			// on. The lock is released before returning, so callers run their actions outside it.
			try
			{
				// Enter read
				m_Instance.m_Lock.EnterReadLock();

				// Locate service
				if (m_Instance.m_RegisteredServices.TryGetValue(serviceType, out object obj))
					return obj;

				// Exit
				return null;
			}
			finally
			{
				// Clean up
				m_Instance.m_Lock.ExitReadLock();
			}
		}

		/// <summary>
		/// Optionally perform an action on a service
		/// </summary>
		public static bool Optionally<T>(Action<T> action)
		{
			// The action runs after the read lock is released, so it may register or remove
			// services itself.
			object obj = m_Instance.GetService(typeof(T));
			if (obj != null)
			{
				action((T)obj);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Optionally evaluate a function on a service, returning the default value if the service is not registered
		/// </summary>
		public static TResult Optionally<T, TResult>(TResult Default, Func<T, TResult> fn)
		{
			object obj = m_Instance.GetService(typeof(T));
			if (obj != null)
				return fn((T)obj);

			return Default;
		}

		/// <summary>
		/// Performs the following action. If the service has not been registered, then this function
		/// throws an exception
		/// </summary>
		public static void Require<IService>(Action<IService> action)
		{
			// Ensure the service is there
			IService service = GetService<IService>();
			// Unlike Expect, a missing service throws here before the action runs.
			if (service == null)
				throw new InvalidOperationException(string.Format("Failed to retrieve service {0}", typeof(IService)));

			// Perform the action
			action(service);
		}

		/// <summary>
		/// Performs the following action with the service, which is the default value if it is not registered
		/// </summary>
		public static void Expect<IService>(Action<IService> action)
		{
			// Retrieve the service
			IService service = GetService<IService>();

			// Perform the action
			action(service);
		}

		#region Abstract Service Container
		/// <summary>
		/// Implements locking for registered services
		/// </summary>
		private readonly ReaderWriterLockSlim m_Lock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);

		/// <summary>
		/// Service collection
		/// </summary>
		private sealed class ServiceCollection<T> : Dictionary<Type, T>
		{
			/// <summary>
			/// The comparer used to hold the services. This is declared statically to ensure it only ever gets instantiated once
			/// </summary>
			private static readonly EmbeddedTypeAwareTypeComparer serviceTypeComparer = new EmbeddedTypeAwareTypeComparer();

			/// <summary>
			/// Service types are matched with the embedded-type-aware comparer instead of plain
			/// Type equality.
			/// </summary>
			public ServiceCollection() : base(serviceTypeComparer) { }

			/// <summary>
			/// Type comparer for "Embedded" types
			/// </summary>
			private sealed class EmbeddedTypeAwareTypeComparer : IEqualityComparer<Type>
			{
				/// <summary>
				/// Determines if two types are equivalent
				/// </summary>
				public bool Equals(Type x, Type y)
				{
					// IsEquivalentTo also matches embedded interop types that are declared
					// separately in different assemblies.
					return x.IsEquivalentTo(y);
				}

				/// <summary>
				/// Retrieves the hash code from the full name of the type
				/// </summary>
				public int GetHashCode(Type obj)
				{
					// Hashing by full name puts equivalent types from different assemblies in the
					// same bucket, so Equals gets to compare them; equivalent types must share a
					// full name to be found.
					return obj.FullName.GetHashCode();
				}
			}
		}
		#endregion

		#region Singleton
		/// <summary>
		/// This is the single process-wide registry; every static helper and property goes through
		/// this instance.
		/// </summary>
		private static readonly AppServices m_Instance = new AppServices();

		/// <summary>
		/// List of registered services
		/// </summary>
		private readonly ServiceCollection<object> m_RegisteredServices = new ServiceCollection<object>();

		/// <summary>
		/// Determines if the object is disposed
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// Disposes of the registered services
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_bDisposed)
			{
				if (disposing)
				{
					try
					{
						// The write lock is held while services dispose. With NoRecursion, a
						// service Dispose that calls back into AppServices throws
						// LockRecursionException.
						m_Lock.EnterWriteLock();

						// Iterate the registered services
						foreach (object obj in m_RegisteredServices.Values)
							if (obj is IDisposable d)
								d.Dispose();
					}
					finally
					{
						// Cleanup
						m_Lock.ExitWriteLock();
					}
				}

				// Mark disposed
				m_bDisposed = true;
			}
		}

		/// <summary>
		/// Public implementation of Dispose pattern callable by consumers
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
		#endregion
	}
}
