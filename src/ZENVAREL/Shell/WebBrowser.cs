using System;

namespace ZENVAREL.Shell
{
	/// <summary>
	/// Opens web pages in the user's default browser
	/// </summary>
	public static class WebBrowser
	{
		/// <summary>
		/// Shows the address in the default browser
		/// </summary>
		/// <param name="uriDestination">The address to show</param>
		/// <param name="strAnalyticsId">An optional campaign id, added to the query as utm_campaign</param>
		public static void ShowUrl( Uri uriDestination, string strAnalyticsId = null )
		{
			if( uriDestination == null )
				throw new ArgumentNullException( nameof( uriDestination ) );

			if( !string.IsNullOrEmpty( strAnalyticsId ) )
			{
				var ubAddress = new UriBuilder( uriDestination );
				string strCampaign = "utm_campaign=" + Uri.EscapeDataString( strAnalyticsId );
				ubAddress.Query = string.IsNullOrEmpty( ubAddress.Query ) ? strCampaign : ubAddress.Query.Substring( 1 ) + "&" + strCampaign;
				uriDestination = ubAddress.Uri;
			}

			ShellExecute.Open( uriDestination.AbsoluteUri );
		}
	}
}
