using System;
using System.Windows.Forms;
using Ferret.Services.ErrorReporting;
using ZENVAREL.ErrorHandling;
using ZENVAREL.Persistence;
using ZENVAREL.Services;

namespace TechWriterInstaller
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			AppServices.SetId( "TWTI", false );
			// Registered here so frmWelcome can look up the home and purchase pages through
			// AppServices.
			AppServices.Register<IWebDestinations>( new WebDestinations { HomePage = new Uri( "https://www.vendor.example/" ), BuyNowPage = new Uri( "https://www.vendor.example/buy/" ) } );

			GlobalErrorHandler.Initialize( true );

			FerretBugReporter BugUploader = new FerretBugReporter( Application.ProductVersion, null, null );

			// Create the error binding object
			BugReportUIBinder Binder =
				new BugReportUIBinder( delegate( ErrorReportDetails err )
				                       	{
				                       		// Each error report gets a new dialog, and all of them
				                       		// share the one uploader created above.
				                       		return new frmReportBug( BugUploader, err );
				                       	} );

			// Add it as an error stream to the error handler.
			GlobalErrorHandler.AddBugReporter( Binder );

			// Create the main window
			frmMain mainWindow = new frmMain();

			// Adds this thread to the UI thread binder for safe error reporting
			// through the frmReportBug dialog.
			Binder.InitializeCrossThreadingSupport();

			//now that we have initialized our error handler, go ahead and install our error handling setter
			GlobalErrorHandler.SetUserErrorReporter( new UserErrorUIBinder() );

			// Blocks until the main window closes.
			Application.Run( mainWindow );
		}
	}
}
