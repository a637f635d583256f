using System;
using System.Collections.Specialized;

namespace ZENVAREL.ErrorHandling
{
	/// <summary>
	/// Provides additional details about an error
	/// </summary>
	public class ErrorReportDetails
	{
		/// <summary>
		/// The date/time the software was installed
		/// </summary>
		public DateTimeOffset Installed { get; set; }

		/// <summary>
		/// The license token associated with the error
		/// </summary>
		public long Token { get; set; }

		/// <summary>
		/// The contact email address if any
		/// </summary>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Comments regarding the error
		/// </summary>
		public string Comments { get; set; }

		/// <summary>
		/// The error
		/// </summary>
		public Exception Error { get; set; }

		/// <summary>
		/// A list of files to send with the report
		/// </summary>
		public StringCollection FilesToSend { get; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Files">Initial collection of files</param>
		public ErrorReportDetails(StringCollection Files = null)
		{
			// A supplied collection is used as is, not copied, so the caller sees later additions.
			// Null starts an empty list, so FilesToSend is never null.
			FilesToSend = Files ?? new StringCollection();
		}
	}
}
