/*
 * Tests error handling. GlobalErrorHandler must route a licence error to the user reporter and
 * other exceptions to the registered bug reporters. FerretBugReporter must deliver the error, user
 * details and attached files to a StandIn host. RegistrationManager must accept no licence stored
 * in the registry that fails its checks. Shared global state (the reporters, AppServices.Id and
 * the registry value) is reset in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Ferret.Services;
using Ferret.Services.ErrorReporting;
using Microsoft.Win32;
using Xunit;
using ZENVAREL.ErrorHandling;
using ZENVAREL.Localization.License;
using ZENVAREL.Persistence;
using ZENVAREL.Services;
using ZENVAREL.ServicesModel.ErrorHandling;

namespace TechWriterInstaller.Tests
{
	public class ErrorReportingTests
	{
		/// <summary>
		/// The base is given a delegate that throws, so the test fails if a report reaches it
		/// instead of this override, which only records the details.
		/// </summary>
		private sealed class RecordingBugReporter : BugReportUIBinder
		{
			public readonly List<ErrorReportDetails> Reports = new List<ErrorReportDetails>();
			public RecordingBugReporter() : base( details => throw new InvalidOperationException() ) { }
			public override void Report( ErrorReportDetails Details ) => Reports.Add( Details );
		}

		private sealed class RecordingUserReporter : UserErrorUIBinder
		{
			public readonly List<Exception> Errors = new List<Exception>();
			public override void Report( Exception Error ) => Errors.Add( Error );
		}

		[Fact]
		public void UserErrorsAndBugsGoToTheirReporters()
		{
			var bugs = new RecordingBugReporter();
			var users = new RecordingUserReporter();
			// Both reporters are registered globally; the user reporter is reset in finally, but
			// the bug reporter stays for the rest of the test.
			GlobalErrorHandler.AddBugReporter( bugs );
			GlobalErrorHandler.SetUserErrorReporter( users );
			try
			{
				var exLicense = new LicenseException( "Not a licence" );
				var exBug = new InvalidOperationException( "Broken" );
				GlobalErrorHandler.HandleException( exLicense );
				GlobalErrorHandler.HandleException( exBug );

				// The licence error goes only to the user reporter, and the plain bug goes only to
				// the bug reporter.
				Assert.Same( exLicense, users.Errors.Single() );
				Assert.Same( exBug, bugs.Reports.Single().Error );
			}
			finally
			{
				GlobalErrorHandler.SetUserErrorReporter( null );
			}

			// With no user reporter set, an UpgradeRequiredException is expected at the bug
			// reporter.
			GlobalErrorHandler.HandleException( new UpgradeRequiredException() );
			Assert.IsType<UpgradeRequiredException>( bugs.Reports.Last().Error );
		}

		[Fact]
		public void BugReportsReachTheServices()
		{
			string strOriginal = AppServices.Id;
			string strLog = Path.GetTempFileName();
			// The second argument allows replacing an Id that is already set; the original value
			// is put back in finally.
			AppServices.SetId( "TWTI", true );
			try
			{
				File.WriteAllText( strLog, "log lines" );
				var details = new ErrorReportDetails { Error = new InvalidOperationException( "Broken" ), EmailAddress = "jane@example.com", Comments = "Clicked Install", Token = 5 };
				details.FilesToSend.Add( strLog );

				using( var si = new StandIn( "9.0.0.0" ) )
				{
					// The version given to the reporter is sent as the report's Version, while the
					// returned LatestVersion is the one StandIn was built with.
					Assert.Equal( "9.0.0.0", new FerretBugReporter( "1.0.0.0", null, si.EndPoints ).Send( details ).LatestVersion );

					var errReport = (ErrorReportRequest2)si.Host.ErrorReports.Single();
					Assert.Contains( "Broken", errReport.ErrorMessage );
					Assert.Equal( "1.0.0.0", errReport.Version );
					Assert.Equal( "jane@example.com", errReport.UserEmail );
					Assert.Equal( "Clicked Install", errReport.UserComment );
					// The int token 5 in the details arrives as the long 5L beside the application
					// Id.
					Assert.Equal( ( "TWTI", 5L ), ( errReport.AppId, errReport.Token ) );
					// Attached files are stored by the host under a per-report folder, "report-1"
					// for the first, keeping their own file names.
					Assert.Equal( "log lines", File.ReadAllText( Path.Combine( si.Host.ReportFolder, "report-1", Path.GetFileName( strLog ) ) ) );
				}

				var fbrNowhere = new FerretBugReporter( "1.0.0.0", new Installation(), new EndPoints( new Uri( "http://127.0.0.1:" + StandIn.FreePort() + "/" ) ) );
				// Unlike the Api calls, which return an Error result, this reporter lets the
				// WebException escape.
				Assert.Throws<WebException>( () => fbrNowhere.Send( details ) );
			}
			finally
			{
				AppServices.SetId( strOriginal, true );
				File.Delete( strLog );
			}
		}

		/// <summary>
		/// Null deletes the "License" value without failing if it is absent; any other string
		/// replaces it.
		/// </summary>
		private static void StoreLicense( string strLicense )
		{
			// A key of Mono's registry closes for every holder at once, so each call opens its own
			using( RegistryKey rkApp = KnownLocations.UserAppDataRegistry( false ) )
			{
				if( strLicense == null )
					rkApp.DeleteValue( "License", false );
				else
					rkApp.SetValue( "License", strLicense );
			}
		}

		[Fact]
		public void OnlyASignedLicenseIsValid()
		{
			try
			{
				StoreLicense( null );
				Assert.False( RegistrationManager.GetLicense() );

				StoreLicense( "<license><owner>Jane</owner></license>" );
				Assert.False( RegistrationManager.GetLicense() );

				StoreLicense( "not a licence" );
				Assert.False( RegistrationManager.GetLicense() );
			}
			finally
			{
				StoreLicense( null );
			}
		}
	}
}
