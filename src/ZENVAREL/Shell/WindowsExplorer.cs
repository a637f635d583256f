using System;

namespace ZENVAREL.Shell
{
	/// <summary>
	/// Opens folders in the file manager
	/// </summary>
	public static class WindowsExplorer
	{
		/// <summary>
		/// Shows the folder in the file manager
		/// </summary>
		/// <param name="strFolder">The folder to show</param>
		public static void ExploreFolder( string strFolder )
		{
			if( string.IsNullOrEmpty( strFolder ) )
				throw new ArgumentNullException( nameof( strFolder ) );

			ShellExecute.Open( strFolder );
		}
	}
}
