using System.Net.Http.Headers;
using System.Web.Http;

namespace System.Net.Http
{
	/// <summary>
	/// Encapsulates some useful properties of the files received in a multipart HTTP request message stored in a stream.
	/// </summary>
	public class MultipartRemoteFileData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MultipartRemoteFileData"/> class.
		/// </summary>
		/// <param name="headers">The headers.</param>
		/// <param name="location">The location on the local file system where the file has been written, relative to the root destination folder.</param>
		/// <param name="fileName">Filename of the file, as passed by the client. This is a client supplied value and therefore must not be trusted.</param>
		public MultipartRemoteFileData(HttpContentHeaders headers, string location, string fileName)
		{
			// All three values are required; only null is rejected, and empty strings pass.
			if (headers == null)
			{
				throw Error.ArgumentNull("headers");
			}

			if (location == null)
			{
				throw Error.ArgumentNull("location");
			}

			if (fileName == null)
			{
				throw Error.ArgumentNull("fileName");
			}

			FileName = fileName;
			Headers = headers;
			// In GetStream, Location and FileName come from the provider's RemoteStreamInfo and
			// are not re-read from the headers.
			Location = location;
		}

		/// <summary>
		/// Gets the file name obtained from the Content-Disposition header field.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets the headers describing the MIME multipart body part containing this instance.
		/// </summary>
		public HttpContentHeaders Headers { get; private set; }

		/// <summary>
		/// Gets the location on the local file system where the file has been written, relative to the root destination folder.
		/// </summary>
		/// <returns>Returns <see cref="String"/>.</returns>
		public string Location { get; private set; }
	}
}
