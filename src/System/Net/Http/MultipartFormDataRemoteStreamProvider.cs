using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http.Formatting.Internal;
using System.Net.Http.Headers;
using System.Net.Http.Properties;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace System.Net.Http
{
	/// <summary>
	/// Provides a stream provider for non-buffered <see cref="HttpContent"/> objects with MIME multipart content and
	/// that also support form-data where it will split up the form-data and its associated values into a collection of key/value pairs.
	/// </summary>
	public abstract class MultipartFormDataRemoteStreamProvider : MultipartStreamProvider
	{
		/// <summary>
		/// The token stays None until the token overload runs and stores its token here for the
		/// parameterless post-processing.
		/// </summary>
		private CancellationToken _cancellationToken = CancellationToken.None;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultipartFormDataRemoteStreamProvider"/> class.
		/// </summary>
		protected MultipartFormDataRemoteStreamProvider()
		{
			// Both collections exist from construction, so derived classes and callers never see
			// null.
			FormData = HttpValueCollection.Create();
			FileData = new Collection<MultipartRemoteFileData>();
		}

		/// <summary>
		/// Gets or sets the list of <see cref="MultipartRemoteFileData"/> instances containing information about
		/// the files that have been saved by this <see cref="MultipartFormDataRemoteStreamProvider"/>.
		/// </summary>
		/// <returns>The list of <see cref="MultipartRemoteFileData"/>.</returns>
		public Collection<MultipartRemoteFileData> FileData { get; private set; }

		/// <summary>
		/// Gets or sets the <see cref="NameValueCollection"/> of form data, where the keys represent the form field names.
		/// </summary>
		/// <returns>The form data.</returns>
		public NameValueCollection FormData { get; private set; }

		/// <summary>
		/// Provides a <see cref="RemoteStreamInfo"/> for the file part of the multipart content.
		/// </summary>
		/// <param name="parent">The parent <see cref="HttpContent"/> MIME multipart instance.</param>
		/// <param name="headers">The header fields describing the body part's content.</param>
		/// <returns>The <see cref="RemoteStreamInfo"/> describing where the body part is written to.</returns>
		public abstract RemoteStreamInfo GetRemoteStream(HttpContent parent, HttpContentHeaders headers);

		/// <summary>
		/// If the MIME multipart body part or the HTTP request message represents a file, it returns a stream instance provided by
		/// the <see cref="Stream"/>. Otherwise, it returns a <see cref="MemoryStream"/> instance.
		/// </summary>
		/// <param name="parent">The <see cref="HttpContent"/> of the MIME multipart body part or HTTP request message.</param>
		/// <param name="headers">The content headers of the MIME multipart body part or HTTP request message. If both are available, the headers of the HTTP request message contain the union of all headers of all MIME multipart body parts.
		/// </param>
		/// <returns>
		/// A <see cref="Stream"/> instance where the message body part will be written to.
		/// </returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The stream is disposed by the caller")]
		public override Stream GetStream(HttpContent parent, HttpContentHeaders headers)
		{
			// A part is a file only when its Content-Disposition carries a file name; a part
			// without that header throws.
			if (MultipartFormDataStreamProviderHelper.IsFileContent(parent, headers))
			{
				RemoteStreamInfo remoteStreamInfo = GetRemoteStream(parent, headers);
				// GetRemoteStream is derived-class code, so a null result is reported with the
				// method name and the concrete type.
				if (remoteStreamInfo == null)
				{
					throw Error.InvalidOperation(Properties.Resources.RemoteStreamInfoCannotBeNull, "GetRemoteStream", GetType().Name);
				}

				// The file is recorded before its stream is handed out, so FileData lists it even
				// if writing to the stream later fails.
				FileData.Add(new MultipartRemoteFileData(headers, remoteStreamInfo.Location, remoteStreamInfo.FileName));
				// The caller disposes this stream; the provider does not.
				return remoteStreamInfo.RemoteStream;
			}
			else
			{
				// Non-file parts are kept in memory so that post-processing can read them back as
				// form field values.
				return new MemoryStream();
			}
		}

		/// <summary>
		/// Post-processing.
		/// The default implementation reads the form data, if available, into the <see cref="FormData"/> property.
		/// </summary>
		/// <returns>A <see cref="Task"/> representing the post-processing operation.</returns>
		public override Task ExecutePostProcessingAsync()
		{
			// This reads every part that has no file name into FormData and skips file parts.
			return MultipartFormDataStreamProviderHelper.ReadFormDataAsync(Contents, FormData, _cancellationToken);
		}

		/// <summary>
		/// Post-processing.
		/// The default implementation reads the form data, if available, into the <see cref="FormData"/> property.
		/// </summary>
		/// <returns>A <see cref="Task"/> representing the post-processing operation.</returns>
		public override Task ExecutePostProcessingAsync(CancellationToken cancellationToken)
		{
			// The token stays in the field, so later parameterless calls reuse it as well.
			_cancellationToken = cancellationToken;
			return ExecutePostProcessingAsync();
		}
	}
}
