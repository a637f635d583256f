/*
 * Starts the vendor services host on a free loopback port, with EndPoints built from the same
 * prefix and reports written to a new temporary folder that Dispose deletes. Installation returns
 * constant identity values. The assembly attribute turns off parallel test runs, so the tests that
 * share the registry and ports run one at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Ferret.Services;
using VendorServices;
using Xunit;
using ZENVAREL.Services;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace TechWriterInstaller.Tests
{
	/// <summary>
	/// The vendor services stand-in on a free loopback port, with its reports in a temporary folder
	/// </summary>
	internal sealed class StandIn : IDisposable
	{
		public StandIn( string strLatestVersion = "2.0.0.0" )
		{
			Prefix = "http://127.0.0.1:" + FreePort() + "/";
			Host = new ServicesHost( Prefix, strLatestVersion, Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) );
			EndPoints = new EndPoints( new Uri( Prefix ) );
		}

		public string Prefix { get; }
		public ServicesHost Host { get; }
		public EndPoints EndPoints { get; }

		/// <summary>
		/// Binding to port 0 lets the operating system choose a free port, which is read back
		/// before the listener is released.
		/// </summary>
		public static int FreePort()
		{
			var tlProbe = new TcpListener( IPAddress.Loopback, 0 );
			tlProbe.Start();
			int nPort = ( (IPEndPoint)tlProbe.LocalEndpoint ).Port;
			tlProbe.Stop();
			return nPort;
		}

		public void Dispose()
		{
			Host.Dispose();
			// Runs after the host is disposed and deletes the report folder with all its contents.
			Directory.Delete( Host.ReportFolder, true );
		}
	}

	internal sealed class Installation : IInstallationInfo
	{
		public string ApplicationId => "TWTI";
		public long InstallId => 42;
		public DateTimeOffset Installed => new DateTimeOffset( 2026, 1, 2, 3, 4, 5, TimeSpan.Zero );
	}
}
