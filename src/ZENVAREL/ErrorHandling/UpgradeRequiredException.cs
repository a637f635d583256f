using System;

namespace ZENVAREL.ErrorHandling
{
	/// <summary>
	/// An exception raised if an upgrade is required. Raised when the license is not compatible with
	/// the installed version of software
	/// </summary>
	public class UpgradeRequiredException : ApplicationException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UpgradeRequiredException() : base("Incompatible version. Please update to the latest version")
		{ }
	}
}
