using System;
using System.Runtime.Serialization;

namespace Ferret.Services.Extension
{
	[DataContract]
	public class ExtensionResponse
	{
		/// <summary>
		/// Members are serialized, so adding values or reordering them must match the server
		/// contract.
		/// </summary>
		public enum ResponseResult
		{
			Okay, // Usually EndDate is also provided
			Exhausted, // Extensions aren't possible at this time
			Error, // User's fault most likely, see Message
			Message, // General message intended for the user
            Cancelled
		}

		[DataMember]
		public ResponseResult Result { get; set; }

		[DataMember]
		public string Message { get; set; } // Could be a general message or an error string (e.g. end date is in the past)

		/// <summary>
		/// MinValue means the server did not grant a new end date.
		/// </summary>
		[DataMember]
		public DateTimeOffset NewEndDate { get; set; } = DateTimeOffset.MinValue;
	}
}
