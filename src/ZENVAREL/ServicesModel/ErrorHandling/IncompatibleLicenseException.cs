using System;

namespace ZENVAREL.ServicesModel.ErrorHandling
{
	/// <summary>
	/// An exception raised when the installed software is incompatible with the current license
	/// </summary>
	public class IncompatibleLicenseException : ApplicationException
	{
		/// <summary>
		/// Instantiates the exception
		/// </summary>
		public IncompatibleLicenseException(string strMessage) : base(strMessage)
		{
		}
	}
}
