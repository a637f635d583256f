// Stand-in of the vendor's web services and of its update manifest: a small HttpListener server that
// reads the requests of Ferret.Services.Api with its own DataContract types, records what came and
// answers as the vendor's server would. Its licensing side always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using Ferret.Services.ErrorReporting;
using Ferret.Services.Extension;
using Ferret.Services.Newsletter;
using Ferret.Services.Status;

namespace VendorServices
{
	public class ServicesHost : IDisposable
	{
		private readonly HttpListener m_Listener = new HttpListener();
		private readonly string m_strLatestVersion;
		private int m_nReports;

		public ServicesHost( string strPrefix, string strLatestVersion, string strReportFolder )
		{
			m_strLatestVersion = strLatestVersion;
			ReportFolder = Directory.CreateDirectory( strReportFolder ).FullName;
			m_Listener.Prefixes.Add( strPrefix );
			m_Listener.Start();
			new Thread( Serve ) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The folder that keeps one sub-folder for each error report
		/// </summary>
		public string ReportFolder { get; }

		/// <summary>
		/// What came, in order of arrival
		/// </summary>
		public List<SubscriptionRequest> Subscriptions { get; } = new List<SubscriptionRequest>();
		public List<ExtensionRequest> ExtensionRequests { get; } = new List<ExtensionRequest>();
		public List<TrialStatus> TrialStatuses { get; } = new List<TrialStatus>();
		public List<string> Watchdogs { get; } = new List<string>();
		public List<ErrorReportRequest> ErrorReports { get; } = new List<ErrorReportRequest>();

		public void Dispose()
		{
			m_Listener.Close();
		}

		private void Serve()
		{
			while( true )
			{
				HttpListenerContext ctx;
				try
				{
					ctx = m_Listener.GetContext();
				}
				catch( Exception ) // closed
				{
					return;
				}

				try
				{
					byte[] abyAnswer = Answer( ctx.Request );
					ctx.Response.StatusCode = abyAnswer == null ? 404 : 200;
					ctx.Response.ContentType = "application/xml";
					if( abyAnswer != null )
						ctx.Response.OutputStream.Write( abyAnswer, 0, abyAnswer.Length );
				}
				catch( Exception ex ) when( ( ex is SerializationException ) || ( ex is XmlException ) )
				{
					Console.WriteLine( "Bad request to {0}: {1}", ctx.Request.Url.AbsolutePath, ex.Message );
					ctx.Response.StatusCode = 400;
				}
				ctx.Response.Close();
			}
		}

		private byte[] Answer( HttpListenerRequest Request )
		{
			switch( Request.Url.AbsolutePath )
			{
				case "/api/Newsletter/Subscribe/":
					var subReq = Read<SubscriptionRequest>( Request );
					Record( Subscriptions, subReq, subReq.Subscriber?.EmailAddress );
					return Write( new SubscriptionResponse { Succeeded = ( subReq.Subscriber != null ) && subReq.Subscriber.Sanitize() } );

				case "/api/License/ExtendTrial/":
					return RefuseExtension( Read<ExtensionRequest>( Request ) );

				case "/api/License/RequestTrialExtension/":
					return RefuseExtension( Read<ExtensionRequestEx>( Request ) );

				case "/api/License/Status/":
					var tsStatus = Read<TrialStatus>( Request );
					Record( TrialStatuses, tsStatus, tsStatus.AppId + " " + tsStatus.Start + " - " + tsStatus.End );
					return new byte[0];

				case "/api/ServicesApi/NotifyWatchdog/":
					string strWatchdog = Read<string>( Request );
					Record( Watchdogs, strWatchdog, strWatchdog );
					return new byte[0];

				case "/api/ServicesApi/NotifyError/":
					KeepReport( Read<ErrorReportRequest>( Request ) );
					return Write( new ErrorReportResponse() );

				case "/api/ServicesApi/NotifyError2/":
					KeepReport( Read<ErrorReportRequest2>( Request ) );
					return Write( new ErrorReportResponse2 { LatestVersion = m_strLatestVersion } );

				case "/Resources/Templates/Downloads/CurrentVersion.php":
					Console.WriteLine( "Update check from {0}", Request.QueryString["Id"] );
					return Encoding.UTF8.GetBytes( "<?xml version=\"1.0\" encoding=\"utf-8\"?><template-manifest><installer><version>" +
					                               System.Security.SecurityElement.Escape( m_strLatestVersion ) +
					                               "</version><update-url>https://www.vendor.example/Resources/Templates/Downloads/</update-url></installer></template-manifest>" );
			}

			return null;
		}

		private byte[] RefuseExtension( ExtensionRequest Request )
		{
			Record( ExtensionRequests, Request, Request.AppId + " " + Request.Subscriber?.EmailAddress );
			return Write( new ExtensionResponse
			{
				Result = ExtensionResponse.ResponseResult.Exhausted,
				Message = "Trial extensions are not available at this time."
			} );
		}

		private void KeepReport( ErrorReportRequest Report )
		{
			string strFolder = Path.Combine( ReportFolder, "report-" + Interlocked.Increment( ref m_nReports ) );
			Directory.CreateDirectory( strFolder );
			File.WriteAllText( Path.Combine( strFolder, "report.txt" ),
			                   "AppId: " + Report.AppId + Environment.NewLine +
			                   "Version: " + ( Report as ErrorReportRequest2 )?.Version + Environment.NewLine +
			                   "E-mail: " + Report.UserEmail + Environment.NewLine +
			                   "Comment: " + Report.UserComment + Environment.NewLine +
			                   "Error: " + Report.ErrorMessage + Environment.NewLine );
			foreach( FileReport frFile in Report.Files ?? new List<FileReport>() )
				File.WriteAllBytes( Path.Combine( strFolder, Path.GetFileName( frFile.Name ) ), frFile.Content ?? new byte[0] );

			Record( ErrorReports, Report, strFolder );
		}

		private static void Record<T>( List<T> lstRecords, T Item, string strSummary )
		{
			lock( lstRecords )
				lstRecords.Add( Item );
			Console.WriteLine( "{0}: {1}", typeof( T ).Name, strSummary );
		}

		private static T Read<T>( HttpListenerRequest Request )
		{
			return (T)new DataContractSerializer( typeof( T ) ).ReadObject( Request.InputStream );
		}

		private static byte[] Write<T>( T Answer )
		{
			using( var msAnswer = new MemoryStream() )
			{
				new DataContractSerializer( typeof( T ) ).WriteObject( msAnswer, Answer );
				return msAnswer.ToArray();
			}
		}
	}
}
