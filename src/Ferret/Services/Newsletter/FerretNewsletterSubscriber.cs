/*
 * Adapts an installation's identity to newsletter subscriptions. It captures the app id, install
 * id and install date once, then builds a SubscriptionRequest per call and posts it through
 * Api.Subscribe synchronously.
 */
using System;
using ZENVAREL.Persistence;
using ZENVAREL.Services;

namespace Ferret.Services.Newsletter
{
	public class FerretNewsletterSubscriber : INewsletterSubscriptionEngine
	{
		private readonly string m_strAppId;
		private readonly long m_lInstallToken;
		private readonly DateTimeOffset m_dtoInstalled;
		private readonly EndPoints m_Host;

		public FerretNewsletterSubscriber( IInstallationInfo Installation, EndPoints Host = null )
		{
			if ( Installation == null )
				throw new ArgumentNullException( nameof( Installation ) );

			m_strAppId = Installation.ApplicationId;
			// A null host stays null here; Api.Subscribe then builds a default EndPoints per call.
			m_Host = Host;
			m_lInstallToken = Installation.InstallId;
			m_dtoInstalled = Installation.Installed;
		}

		public bool Subscribe( Subscriber NewSubscriber, string strSource = null )
		{
			// A null source is passed as an empty string.
			var subReq = new SubscriptionRequest( m_strAppId, m_lInstallToken, m_dtoInstalled,  NewSubscriber, strSource ?? string.Empty );

			var resSub = Api.Subscribe( subReq, m_Host );
			// Returns false for a null reply or Succeeded false; network and deserialization
			// exceptions from the call reach the caller.
			return ( resSub != null && resSub.Succeeded );
		}
	}
}
