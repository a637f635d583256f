/*
 * Classifies multipart body parts by their Content-Disposition filename and collects the non-file
 * parts as form fields. IsFileContent decides, when a part's stream is chosen, whether that part
 * is a file; ReadFormDataAsync runs afterwards over the buffered parts and reads each field's text
 * into the given collection.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Net.Http.Formatting.Internal;
using System.Net.Http.Headers;
using System.Net.Http.Properties;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace System.Net.Http
{
	internal static class MultipartFormDataStreamProviderHelper
	{
		public static bool IsFileContent(HttpContent parent, HttpContentHeaders headers)
		{
			if (parent == null)
			{
				throw Error.ArgumentNull("parent");
			}

			if (headers == null)
			{
				throw Error.ArgumentNull("headers");
			}

			ContentDispositionHeaderValue contentDisposition = headers.ContentDisposition;
			if (contentDisposition == null)
			{
				throw Error.InvalidOperation(Properties.Resources.MultipartFormDataStreamProviderNoContentDisposition, "Content-Disposition");
			}

			// A missing or empty filename means a form field, the same test ReadFormDataAsync
			// applies.
			if (!String.IsNullOrEmpty(contentDisposition.FileName))
			{
				return true;
			}

			return false;
		}

		public async static Task ReadFormDataAsync(Collection<HttpContent> contents, NameValueCollection formData, CancellationToken cancellationToken)
		{
			foreach (HttpContent content in contents)
			{
				ContentDispositionHeaderValue contentDisposition = content.Headers.ContentDisposition;

				// Field simple name in quotation marks.
				if (String.IsNullOrEmpty(contentDisposition.FileName))
				{
					// A part without a name is stored under an empty key; repeated names add extra
					// values.
					string formFieldName = FormattingUtilities.UnquoteToken(contentDisposition.Name) ?? String.Empty;
					cancellationToken.ThrowIfCancellationRequested();
					string formFieldValue = await content.ReadAsStringAsync();
					formData.Add(formFieldName, formFieldValue);
				}
			}
		}
	}
}
