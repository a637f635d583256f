using System;
using System.Diagnostics;

namespace ZENVAREL.Shell
{
	/// <summary>
	/// Opens folders in the file manager
	/// </summary>
	public static class WindowsExplorer
	{
		/// <summary>
		/// Shows the folder in the file manager (xdg-open under Mono on Linux)
		/// </summary>
		/// <param name="strFolder">The folder to show</param>
		public static void ExploreFolder( string strFolder )
		{
			if( string.IsNullOrEmpty( strFolder ) )
				throw new ArgumentNullException( nameof( strFolder ) );

			Process.Start( new ProcessStartInfo( strFolder ) { UseShellExecute = true } )?.Dispose();
		}
	}
}
