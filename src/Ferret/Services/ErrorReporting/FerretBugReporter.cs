using System;
using System.IO;
using ZENVAREL.ErrorHandling;
using ZENVAREL.Services;

namespace Ferret.Services.ErrorReporting
{
	/// <summary>
	/// Sends error reports to the vendor's web services; a null Installation takes the identity from
	/// AppServices and the report, a null Host means the default endpoints.
	/// </summary>
	public class FerretBugReporter
	{
		private readonly string m_strVersion;
		private readonly IInstallationInfo m_Installation;
		private readonly EndPoints m_Host;

		public FerretBugReporter( string strVersion, IInstallationInfo Installation, EndPoints Host )
		{
			m_strVersion = strVersion;
			m_Installation = Installation;
			m_Host = Host;
		}

		/// <summary>
		/// Sends the error with the user's e-mail, comments and files.
		/// </summary>
		/// <returns>The server's answer, with the latest version of the application.</returns>
		public ErrorReportResponse2 Send( ErrorReportDetails Details )
		{
			if ( Details == null )
				throw new ArgumentNullException( nameof( Details ) );

			var errReq = new ErrorReportRequest2( m_Installation?.ApplicationId ?? AppServices.Id,
			                                      m_Installation?.InstallId ?? Details.Token,
			                                      m_Installation?.Installed ?? Details.Installed,
			                                      Details.Error?.ToString(), m_strVersion )
			{
				UserEmail = Details.EmailAddress,
				UserComment = Details.Comments
			};

			foreach ( string strPath in Details.FilesToSend )
				errReq.Files.Add( new FileReport( Path.GetFileName( strPath ), File.ReadAllBytes( strPath ) ) );

			return Api.ReportError( errReq, m_Host );
		}
	}
}
