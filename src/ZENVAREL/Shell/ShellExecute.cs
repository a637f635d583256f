using System;
using System.Diagnostics;

namespace ZENVAREL.Shell
{
	/// <summary>
	/// Opens a document, folder or address with the program that the desktop associates with it
	/// </summary>
	internal static class ShellExecute
	{
		internal static void Open( string strTarget )
		{
			// Mono's own shell execute no longer falls back on xdg-open, so it is started directly there
			ProcessStartInfo psi = Environment.OSVersion.Platform == PlatformID.Win32NT
				? new ProcessStartInfo( strTarget ) { UseShellExecute = true }
				: new ProcessStartInfo( "xdg-open", "\"" + strTarget.Replace( "\"", "\\\"" ) + "\"" ) { UseShellExecute = false };

			Process.Start( psi )?.Dispose();
		}
	}
}
