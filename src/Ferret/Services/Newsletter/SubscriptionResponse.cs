/*
 * Server reply to a subscription, reduced to a success flag.
 */
using System.Runtime.Serialization;

namespace Ferret.Services.Newsletter
{
	[DataContract]
	public class SubscriptionResponse
	{
		[DataMember]
		public bool Succeeded { get; set; }
	}
}
