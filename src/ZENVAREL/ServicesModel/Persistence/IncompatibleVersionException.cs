using System;

namespace ZENVAREL.ServicesModel.Persistence
{
	/// <summary>
	/// An exception raised when a version is incompatible somewhere
	/// </summary>
	public class IncompatibleVersionException : ApplicationException
	{
		/// <summary>
		/// The required version
		/// </summary>
		public Version RequiredVersion { get; }

		/// <summary>
		/// The actual version
		/// </summary>
		public Version ActualVersion { get; }

		/// <summary>
		/// Contructor
		/// </summary>
		public IncompatibleVersionException(Version vRequired, Version vActual, string strMessage) : base(strMessage)
		{
			// Neither version is validated, so either may be null when read back.
			RequiredVersion = vRequired;
			ActualVersion = vActual;
		}
	}
}
