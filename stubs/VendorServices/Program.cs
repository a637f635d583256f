// Stand-in of the vendor's web services: starts ServicesHost until Enter is pressed or the process ends.
using System;
using System.IO;
using System.Threading;

namespace VendorServices
{
	static class Program
	{
		/// <summary>
		/// VendorServices [prefix] [--latest version] [--reports folder]
		/// </summary>
		static int Main( string[] args )
		{
			string strPrefix = "http://127.0.0.1:8765/";
			string strLatest = "1.0.0.0";
			string strReports = Path.Combine( Path.GetTempPath(), "VendorServices", "reports" );

			for( int i = 0; i < args.Length; i++ )
			{
				if( ( args[i] == "--latest" ) && ( i + 1 < args.Length ) )
					strLatest = new Version( args[++i] ).ToString();
				else if( ( args[i] == "--reports" ) && ( i + 1 < args.Length ) )
					strReports = args[++i];
				else
					strPrefix = args[i];
			}

			using( var host = new ServicesHost( strPrefix, strLatest, strReports ) )
			{
				Console.WriteLine( "Vendor services stand-in listening on {0}", strPrefix );
				Console.WriteLine( "Latest installer version: {0}", strLatest );
				Console.WriteLine( "Error reports are kept in {0}", host.ReportFolder );

				// Enter stops it; with no input to read (started in the background) it serves until killed
				if( Console.ReadLine() == null )
					Thread.Sleep( Timeout.Infinite );
			}

			return 0;
		}
	}
}
