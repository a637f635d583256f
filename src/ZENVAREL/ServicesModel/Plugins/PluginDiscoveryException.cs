using System;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// Exception raised when plugins cannot be discovered
	/// </summary>
	public class PluginDiscoveryException : Exception
	{
		/// <summary>
		/// Instantiates the exception
		/// </summary>
		/// <param name="strAssemblyName">The assembly name</param>
		/// <param name="ex">The inner exception</param>
		public PluginDiscoveryException(string strAssemblyName, Exception ex) 
			: base("Error discovering plugins for " + strAssemblyName + ": " + ex.Message, ex)
		{
		}
	}
}
