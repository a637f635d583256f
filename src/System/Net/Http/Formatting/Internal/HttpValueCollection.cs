using System.Collections.Specialized;

namespace System.Net.Http.Formatting.Internal
{
	/// <summary>
	/// Creates the collections that hold form field values
	/// </summary>
	internal static class HttpValueCollection
	{
		internal static NameValueCollection Create()
		{
			return new NameValueCollection();
		}
	}
}
