/*
 * Checks for a newer installer on a background thread: it builds the check URL from the
 * UpdateCheckUrl app setting or a built-in default, downloads an XML manifest, and compares its
 * installer version with the current one. The result is delivered through UpdateCheckComplete,
 * raised on that background thread, so handlers touching UI must marshal to it themselves. The
 * caught network, URL, XML and parse failures are reported as no update.
 */
using System;
using System.Threading;
using System.Xml;

namespace TechWriterInstaller
{
	/// <summary>
	/// Provides the behavior needed to asynchronously check for updates
	/// of the installer package.
	/// </summary>
	class UpdateChecker
	{
		private string m_strReference;
		private Version m_CurrentVersion;
		private Thread m_FetchThread;

		public UpdateChecker( string strReference, Version CurrentVersion )
		{
			m_strReference = strReference;
			m_CurrentVersion = CurrentVersion;
		}

		public void BeginUpdateCheck()
		{
			// Only the first call starts a thread; later calls do nothing, even once the check has
			// finished.
			if( m_FetchThread == null )
			{
				m_FetchThread = new Thread( FetchLatestVersion );
				m_FetchThread.IsBackground = true;
				m_FetchThread.Start();
			}
		}

		private void FetchLatestVersion()
		{
			UpdateCheckResult ucrResult = null;

			try
			{
				// The format string receives the reference as {0}.
				string strUrl = string.Format( System.Configuration.ConfigurationManager.AppSettings["UpdateCheckUrl"] ?? "https://www.vendor.example/Resources/Templates/Downloads/CurrentVersion.php?Id={0}",
				                               m_strReference );

				XmlDocument updateManifest = new XmlDocument();
				using( XmlTextReader reader = new XmlTextReader( strUrl ) )
				{
					// With DTDs prohibited, a manifest containing a DOCTYPE raises XmlException,
					// which is caught below.
					reader.DtdProcessing = DtdProcessing.Prohibit;
					updateManifest.Load( reader );
				}
				XmlNode xnVersion = updateManifest.SelectSingleNode( "/template-manifest/installer/version/text()" );
				Version verLatest = xnVersion == null ? null : new Version( xnVersion.Value );

				XmlNode xnUrl = updateManifest.SelectSingleNode( "/template-manifest/installer/update-url/text()" );
				strUrl = xnUrl == null ? string.Empty : xnUrl.Value;

				// Example: current 3.0.1 and manifest 3.1 give an update at
				// "<update-url>?Id=<reference>"; equal versions, or a missing URL or version, give
				// none. A null current version lets any parsed version count as newer.
				if( string.IsNullOrEmpty( strUrl ) || ( verLatest == null ) ||
				    ( ( m_CurrentVersion != null ) && ( verLatest <= m_CurrentVersion ) ) )
				{
					ucrResult = new UpdateCheckResult( false, string.Empty );
				}
				else
				{
					ucrResult = new UpdateCheckResult( true, string.Format( "{0}?Id={1}", strUrl, m_strReference ) );
				}
			}
			catch( System.Net.WebException )
			{
			}
			catch( UriFormatException )
			{
			}
			catch( XmlException )
			{
			}
			catch( ArgumentException )
			{
			}
			catch( FormatException )
			{
			}
			catch( OverflowException )
			{
			}

			// A caught exception leaves the result null, which becomes "no update".
			if( ucrResult == null )
				ucrResult = new UpdateCheckResult( false, string.Empty );

			RaiseUpdateCheckComplete( ucrResult );
		}

		public event EventHandler<UpdateCheckResult> UpdateCheckComplete;

		private void RaiseUpdateCheckComplete( UpdateCheckResult Result )
		{
			EventHandler<UpdateCheckResult> ehHandler = UpdateCheckComplete;
			if( ehHandler != null )
				ehHandler( this, Result );
		}
	}

	class UpdateCheckResult : EventArgs
	{
		private bool m_bUpdateAvailable;
		private string m_strUpdateUrl;

		public UpdateCheckResult( bool bUpdateAvailable, string strUpdateUrl )
		{
			m_bUpdateAvailable = bUpdateAvailable;
			m_strUpdateUrl = strUpdateUrl;
		}

		public string UpdateUrl
		{
			get { return m_strUpdateUrl; }
		}

		public bool UpdateAvailable
		{
			get { return m_bUpdateAvailable; }
		}
	}
}
