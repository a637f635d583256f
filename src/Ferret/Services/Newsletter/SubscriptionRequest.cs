/*
 * Newsletter signup payload carrying the subscriber and where the signup came from, on top of the
 * install identity.
 */
using System;
using System.Runtime.Serialization;

using ZENVAREL.Services;

namespace Ferret.Services.Newsletter
{
	[DataContract]
	public class SubscriptionRequest : InstallRequest
	{
		[DataMember]
		public Subscriber Subscriber { get; private set; }

		[DataMember]
		public string Source { get; private set; }

		protected SubscriptionRequest()
		{
		}

		public SubscriptionRequest( string strAppId, long lToken, DateTimeOffset dtoInstalled, Subscriber NewSubscriber, string strSource )
		  : base( strAppId, lToken, dtoInstalled )
		{
			Subscriber = NewSubscriber;
			// A null source is stored as empty; the subscriber itself is not checked.
			Source = strSource ?? string.Empty;
		}
	}
}
