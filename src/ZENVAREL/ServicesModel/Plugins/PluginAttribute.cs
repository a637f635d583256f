using System;

namespace ZENVAREL.ServicesModel.Plugins
{
	/// <summary>
	/// Marks a public class as a plugin that a <see cref="PluginCatalog"/> discovers
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class PluginAttribute : System.Attribute
	{
	}
}
