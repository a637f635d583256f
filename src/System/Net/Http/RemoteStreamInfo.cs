using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Web.Http;

namespace System.Net.Http
{
	/// <summary>
	/// Represents information about a stream. Used together with <see cref="MultipartFormDataRemoteStreamProvider"/>
	/// </summary>
	public class RemoteStreamInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RemoteStreamInfo"/> class.
		/// </summary>
		/// <param name="remoteStream">The remote stream.</param>
		/// <param name="location">The location of the remote stream.</param>
		/// <param name="fileName">Name of file.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "This will never be compared")]
		public RemoteStreamInfo(Stream remoteStream, string location, string fileName)
		{
			// Each value is required; null throws, but an empty location or file name is accepted.
			if (remoteStream == null)
			{
				throw Error.ArgumentNull("remoteStream");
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
			// GetStream hands this stream to the multipart reader, and this class never disposes
			// it.
			RemoteStream = remoteStream;
			Location = location;
		}

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets the location (path) of the stream
		/// </summary>
		public string Location { get; private set; }

		/// <summary>
		/// Gets the <see cref="Stream"/>
		/// </summary>
		public Stream RemoteStream { get; private set; }
	}
}
