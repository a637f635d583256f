using System;
using ZENVAREL.Persistence;
using ZENVAREL.Services;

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
		/// <param name="uriDestination">The address to show; a relative one is resolved against the documentation base page</param>
		/// <param name="strAnalyticsId">An optional campaign id, added to the query as utm_campaign</param>
		public static void ShowUrl( Uri uriDestination, string strAnalyticsId = null )
		{
			if( uriDestination == null )
				throw new ArgumentNullException( nameof( uriDestination ) );

			// A relative address is a documentation page
			if( !uriDestination.IsAbsoluteUri )
				AppServices.Require<IWebDestinations>( delegate( IWebDestinations wd )
				                                         {
				                                         	uriDestination = new Uri( wd.DocumentationBasePage, uriDestination );
				                                         } );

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
