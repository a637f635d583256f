using System;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// Interface to be applied to the AssemblyInfo.cs file of assemblies that implement plugins
	/// </summary>
	/// <remarks>
	/// [assembly: PluginContainer]
	/// The use of the attribute is optional. If it is not used, then the framework will ignore exceptions
	/// that may arise during discovery in an assembly. If it is used, and Enabled is asserted, then it will
	/// throw if plugins are discovered incorrectly in the assembly
	/// </remarks>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
	public class PluginContainerAttribute : System.Attribute
	{
		/// <summary>
		/// Determines if the assembly is a container
		/// </summary>
		public bool Enabled { get; set; } = true;

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="Enabled">Specify true to mark the plugin as a container</param>
		public PluginContainerAttribute(bool Enabled = true)
		{
			// The parameter default and the property initializer are both true, so a bare
			// [assembly: PluginContainer] marks the assembly as a container.
			this.Enabled = Enabled;
		}
	}
}
