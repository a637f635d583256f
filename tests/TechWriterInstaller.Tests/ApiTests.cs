/*
 * Tests for the Ferret service calls: newsletter subscription, trial extension, trial status,
 * watchdog and error reports. Most tests build a StandIn, point each call at its EndPoints, then
 * read what its Host recorded to check that the request arrived with the right fields. The
 * cancellation test uses a loopback listener that never answers instead. The unreachable-server
 * test uses a port from StandIn.FreePort. Both expect a result code rather than an exception.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Ferret.Services;
using Ferret.Services.ErrorReporting;
using Ferret.Services.Extension;
using Ferret.Services.Newsletter;
using Ferret.Services.Status;
using Xunit;
using ZENVAREL.Services;

namespace TechWriterInstaller.Tests
{
	public class ApiTests
	{
		/// <summary>
		/// A fixed instant is used for every install, start and end date, so assertions can compare
		/// against known values; for example, Installed.AddDays( 14 ) is the trial end expected
		/// back from the host.
		/// </summary>
		private static readonly DateTimeOffset Installed = new DateTimeOffset( 2026, 1, 2, 3, 4, 5, TimeSpan.Zero );
		/// <summary>
		/// Expression-bodied, so each read builds a new Subscriber and no test shares an instance
		/// with another.
		/// </summary>
		private static Subscriber Jane => new Subscriber( new MailAddress( "jane@example.com" ), "Jane", "Doe" );

		[Fact]
		public void SubscribeIsAcceptedWithASubscriberAndRefusedWithout()
		{
			using( var si = new StandIn() )
			{
				var subscriber = new FerretNewsletterSubscriber( new Installation(), si.EndPoints );
				Assert.True( subscriber.Subscribe( Jane, "Tests" ) );
				// A null subscriber is refused with false, so only the first call reaches the host
				// and Subscriptions[0] below is Jane's.
				Assert.False( subscriber.Subscribe( null ) );

				Assert.Equal( "jane@example.com", si.Host.Subscriptions[0].Subscriber.EmailAddress );
				Assert.Equal( "Tests", si.Host.Subscriptions[0].Source );
				// No AppId is passed to Subscribe, yet "TWTI" must arrive with the subscription.
				Assert.Equal( "TWTI", si.Host.Subscriptions[0].AppId );
			}
		}

		[Fact]
		public async Task TrialExtensionsAreRefused()
		{
			using( var si = new StandIn() )
			{
				// The synchronous call takes the plain ExtensionRequest; the async one takes
				// ExtensionRequestEx with its extra flag and also needs a cancellation token.
				var erSync = Api.ExtendTrial( new ExtensionRequest( "TWTI", 1, Installed, Jane, "More time", Installed, Installed.AddDays( 30 ) ), si.EndPoints );
				var erAsync = await Api.RequestTrialExtensionAsync( new ExtensionRequestEx( "TWTI", 1, Installed, Jane, "More time", Installed, Installed.AddDays( 30 ), true ),
				                                              CancellationToken.None, si.EndPoints );

				foreach( var er in new[] { erSync, erAsync } )
				{
					// Both paths must report Exhausted, with DateTimeOffset.MinValue as the new
					// end date because no extension is granted.
					Assert.Equal( ExtensionResponse.ResponseResult.Exhausted, er.Result );
					Assert.Equal( DateTimeOffset.MinValue, er.NewEndDate );
				}
				// The host keeps requests in arrival order: index 1 is the async request and keeps
				// its Ex type, and index 0 carries the "Trial Extension" source although none was
				// passed.
				Assert.IsType<ExtensionRequestEx>( si.Host.ExtensionRequests[1] );
				Assert.Equal( "Trial Extension", si.Host.ExtensionRequests[0].Source );
			}
		}

		[Fact]
		public async Task ACancelledTrialExtensionGivesCancelled()
		{
			// A server that accepts the connection and never answers
			var tlSilent = new TcpListener( IPAddress.Loopback, 0 );
			tlSilent.Start();
			try
			{
				// The token fires after 500 ms; since the listener never replies, only the
				// cancellation can end the call, and it must yield Cancelled rather than Error.
				using( var cts = new CancellationTokenSource( 500 ) )
				{
					var er = await Api.RequestTrialExtensionAsync( new ExtensionRequestEx( "TWTI", 1, Installed, Jane, null, Installed, Installed, false ), cts.Token,
					                                         new EndPoints( new Uri( "http://127.0.0.1:" + ( (IPEndPoint)tlSilent.LocalEndpoint ).Port + "/" ) ) );
					Assert.Equal( ExtensionResponse.ResponseResult.Cancelled, er.Result );
				}
			}
			finally
			{
				// Stopped in finally so the port is released even when the assertion fails.
				tlSilent.Stop();
			}
		}

		[Fact]
		public async Task AnUnreachableServerGivesError()
		{
			// Nothing listens on this port; the failed connection must come back as an Error
			// result, not as an exception.
			var er = await Api.RequestTrialExtensionAsync( new ExtensionRequestEx( "TWTI", 1, Installed, Jane, null, Installed, Installed, false ), CancellationToken.None,
			                                         new EndPoints( new Uri( "http://127.0.0.1:" + StandIn.FreePort() + "/" ) ) );
			Assert.Equal( ExtensionResponse.ResponseResult.Error, er.Result );
		}

		[Fact]
		public void TrialStatusAndWatchdogArrive()
		{
			using( var si = new StandIn() )
			{
				Api.NotifyTrialStatus( new TrialStatus( "TWTI", 7, Installed, Installed, Installed.AddDays( 14 ) ), si.EndPoints );
				Api.NotifyWatchdog( "Nightly", si.EndPoints );

				// Single() also proves that exactly one status and one watchdog were recorded.
				Assert.Equal( Installed.AddDays( 14 ), si.Host.TrialStatuses.Single().End );
				Assert.Equal( 7, si.Host.TrialStatuses.Single().Token );
				Assert.Equal( "Nightly", si.Host.Watchdogs.Single() );
			}
		}

		[Fact]
		public async Task ErrorReportsArriveInAllForms()
		{
			// The version given to StandIn is what the host answers as LatestVersion.
			using( var si = new StandIn( "3.1.0.0" ) )
			{
				var err1 = new ErrorReportRequest( "TWTI", 1, Installed, "First" ) { UserEmail = "jane@example.com" };
				// A three-byte file travels with the first report; the assertion near the end
				// checks that it arrives unchanged.
				err1.Files.Add( new FileReport( "log.txt", new byte[] { 1, 2, 3 } ) );
				Assert.NotNull( Api.ReportError( err1, si.EndPoints ) );
				Assert.Equal( "3.1.0.0", Api.ReportError( new ErrorReportRequest2( "TWTI", 1, Installed, "Second", "1.0.0.0" ), si.EndPoints ).LatestVersion );

				// This overload returns before the upload ends, so the test waits up to 10 s on
				// UploadDataCompleted; otherwise "Third" might not be recorded before the order
				// check.
				using( var wc = new WebClient() )
				using( var mreDone = new ManualResetEventSlim() )
				{
					wc.UploadDataCompleted += ( sender, e ) => mreDone.Set();
					Api.ReportErrorAsync( wc, new ErrorReportRequest( "TWTI", 1, Installed, "Third" ), si.EndPoints );
					Assert.True( mreDone.Wait( 10000 ) );
				}

				using( var wc = new WebClient() )
					Assert.Equal( "3.1.0.0", ( await Api.ReportErrorAsync( wc, new ErrorReportRequest2( "TWTI", 1, Installed, "Fourth", null ), si.EndPoints ) ).LatestVersion );

				// Reports must be recorded in call order, which also proves that the awaited
				// overload finished before this line.
				Assert.Equal( new[] { "First", "Second", "Third", "Fourth" }, si.Host.ErrorReports.Select( x => x.ErrorMessage ) );
				Assert.Equal( new byte[] { 1, 2, 3 }, si.Host.ErrorReports[0].Files.Single().Content );
				// Index 1 came from ErrorReportRequest2, so the cast recovers the version it was
				// sent with.
				Assert.Equal( "1.0.0.0", ( (ErrorReportRequest2)si.Host.ErrorReports[1] ).Version );
			}
		}

		[Fact]
		public void ValidateTagRejectsEmptyAndOverlongTags()
		{
			// An empty tag throws ArgumentNullException, not an out-of-range error; one character
			// over MaximumTagLength is out of range, and exactly MaximumTagLength passes without
			// throwing.
			Assert.Throws<ArgumentNullException>( () => Api.ValidateTag( "" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => Api.ValidateTag( new string( 'x', Api.MaximumTagLength + 1 ) ) );
			Api.ValidateTag( new string( 'x', Api.MaximumTagLength ) );
		}
	}
}
