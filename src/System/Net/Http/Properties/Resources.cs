namespace System.Net.Http.Properties
{
	/// <summary>
	/// Messages of the multipart stream providers
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// {0} is the method name and {1} the provider type.
		/// </summary>
		internal const string RemoteStreamInfoCannotBeNull = "The '{0}' method of '{1}' returned null; it must return a RemoteStreamInfo instance.";

		/// <summary>
		/// {0} is the missing header name.
		/// </summary>
		internal const string MultipartFormDataStreamProviderNoContentDisposition = "A body part of the multipart form data has no '{0}' header field.";
	}
}
