using System;

namespace ZENVAREL.ServicesModel.ErrorHandling
{
	/// <summary>
	/// An exception raised when there is a license problem
	/// </summary>
	public class LicenseException : ApplicationException
	{
		/// <summary>
		/// Contructor
		/// </summary>
		public LicenseException(string strMessage) : base(strMessage)
		{ }

		/// <summary>
		/// Contructor
		/// </summary>
		public LicenseException(string strMessage, Exception exInner) : base(strMessage, exInner)
		{ }
	}
}
