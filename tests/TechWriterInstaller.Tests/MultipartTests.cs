/*
 * Checks that reading multipart form content through the aliased ReadAsMultipartAsync extension
 * sends file parts into the stream a provider hands out, and collects plain parts as form fields.
 * It also checks that a part without Content-Disposition, or a provider that returns no stream,
 * makes the read fail. MemoryProvider supplies one in-memory stream, Form builds a three-part
 * form, and ProviderError unwraps the thrown IOException down to the provider's own exception.
 */
extern alias WebApiClient;

using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xunit;
using MultipartExtensions = WebApiClient::System.Net.Http.HttpContentMultipartExtensions;

namespace TechWriterInstaller.Tests
{
	public class MultipartTests
	{
		/// <summary>
		/// Returns the same Stored stream for every part it is asked about, tagged with the part's
		/// Content-Disposition file name; setting ReturnNull makes it return null instead.
		/// </summary>
		private sealed class MemoryProvider : MultipartFormDataRemoteStreamProvider
		{
			public readonly MemoryStream Stored = new MemoryStream();
			public bool ReturnNull;

			public override RemoteStreamInfo GetRemoteStream( HttpContent parent, HttpContentHeaders headers )
			{
				return ReturnNull ? null : new RemoteStreamInfo( Stored, "memory://stored", headers.ContentDisposition.FileName );
			}
		}

		private static MultipartFormDataContent Form()
		{
			var mfdContent = new MultipartFormDataContent();
			// The field name is passed already quoted, yet the test looks it up as plain "name",
			// so the quotes are expected to be stripped when form data is collected.
			mfdContent.Add( new StringContent( "Jane" ), "\"name\"" );
			mfdContent.Add( new StringContent( "Hello" ), "comment" );
			// Only this part carries a file name, and it is the one part the test expects in
			// FileData and in the stream.
			mfdContent.Add( new ByteArrayContent( new byte[] { 1, 2, 3 } ), "file", "data.bin" );
			return mfdContent;
		}

		[Fact]
		public async Task FilesGoToTheRemoteStreamAndFieldsToFormData()
		{
			var provider = await MultipartExtensions.ReadAsMultipartAsync( Form(), new MemoryProvider() );

			Assert.Equal( new byte[] { 1, 2, 3 }, provider.Stored.ToArray() );
			Assert.Equal( "memory://stored", Assert.Single( provider.FileData ).Location );
			Assert.Equal( "data.bin", provider.FileData[0].FileName );
			Assert.Equal( "Jane", provider.FormData["name"] );
			Assert.Equal( "Hello", provider.FormData["comment"] );
		}

		[Fact]
		public async Task APartWithoutContentDispositionOrANullRemoteStreamFails()
		{
			// This part has no Content-Disposition header, and the error message is expected to
			// name that header.
			var mcNoDisposition = new MultipartContent( "form-data" ) { new StringContent( "x" ) };
			Assert.Contains( "Content-Disposition", ( await ProviderError( mcNoDisposition, new MemoryProvider() ) ).Message );

			// The failure for a null stream must name both the method and the provider's type.
			var exNull = await ProviderError( Form(), new MemoryProvider { ReturnNull = true } );
			Assert.Contains( "GetRemoteStream", exNull.Message );
			Assert.Contains( nameof( MemoryProvider ), exNull.Message );
		}

		/// <summary>
		/// The provider's own exception, under the package's wrappers
		/// </summary>
		private static async Task<InvalidOperationException> ProviderError( HttpContent Content, MemoryProvider Provider )
		{
			// ThrowsAsync needs the exact IOException type, and GetBaseException walks the
			// InnerException chain to its innermost exception.
			var ex = await Assert.ThrowsAsync<IOException>( () => MultipartExtensions.ReadAsMultipartAsync( Content, Provider ) );
			return Assert.IsType<InvalidOperationException>( ex.GetBaseException() );
		}
	}
}
