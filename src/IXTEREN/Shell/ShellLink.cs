using System;
using System.IO;
using System.Text;

namespace IXTEREN.Shell
{
	/// <summary>
	/// A Windows shortcut (.lnk) file, read and written in the Shell Link binary format: the header and
	/// a LinkInfo structure that holds the target's local path.
	/// </summary>
	public class ShellLink
	{
		private const int HeaderSize = 0x4C;
		private static readonly Guid LinkClsid = new Guid( "00021401-0000-0000-C000-000000000046" );

		// LinkFlags
		private const uint HasLinkTargetIDList = 0x01;
		private const uint HasLinkInfo = 0x02;
		private const uint IsUnicode = 0x80;

		// LinkInfo
		private const int LinkInfoHeaderSize = 0x24;   // with the Unicode path offsets
		private const uint VolumeIDAndLocalBasePath = 0x01;
		private const uint DriveFixed = 3;
		private const uint ShowNormal = 1;

		/// <summary>
		/// Creates an empty shortcut
		/// </summary>
		public ShellLink()
		{
		}

		/// <summary>
		/// Reads an existing shortcut
		/// </summary>
		/// <param name="strLinkPath">The .lnk file to read</param>
		public ShellLink( string strLinkPath )
		{
			byte[] abyLink = File.ReadAllBytes( strLinkPath );
			if( ( abyLink.Length < HeaderSize ) || ( BitConverter.ToUInt32( abyLink, 0 ) != HeaderSize ) ||
			    ( new Guid( SubArray( abyLink, 4, 16 ) ) != LinkClsid ) )
				throw new InvalidDataException( "Not a shell link file: " + strLinkPath );

			uint dwFlags = BitConverter.ToUInt32( abyLink, 20 );
			int nOffset = HeaderSize;
			if( ( dwFlags & HasLinkTargetIDList ) != 0 )
				nOffset += 2 + BitConverter.ToUInt16( abyLink, nOffset );

			if( ( dwFlags & HasLinkInfo ) != 0 )
				Path = ReadLinkInfoPath( abyLink, nOffset );
		}

		/// <summary>
		/// The full path of the shortcut's target
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Writes the shortcut
		/// </summary>
		/// <param name="strLinkPath">The .lnk file to write</param>
		public void Save( string strLinkPath )
		{
			if( string.IsNullOrEmpty( Path ) )
				throw new InvalidOperationException( "The shortcut has no target path" );

			using( var bwLink = new BinaryWriter( new FileStream( strLinkPath, FileMode.Create ) ) )
			{
				// ShellLinkHeader
				bwLink.Write( (uint)HeaderSize );
				bwLink.Write( LinkClsid.ToByteArray() );
				bwLink.Write( HasLinkInfo | IsUnicode );
				bwLink.Write( 0u );                  // FileAttributes
				bwLink.Write( new byte[24] );        // Creation, access and write times
				bwLink.Write( 0u );                  // FileSize
				bwLink.Write( 0 );                   // IconIndex
				bwLink.Write( ShowNormal );
				bwLink.Write( (ushort)0 );           // HotKey
				bwLink.Write( new byte[10] );        // Reserved

				// LinkInfo: header, VolumeID, LocalBasePath, CommonPathSuffix, LocalBasePathUnicode
				byte[] abyVolumeId = new byte[17];
				BitConverter.GetBytes( abyVolumeId.Length ).CopyTo( abyVolumeId, 0 );
				BitConverter.GetBytes( DriveFixed ).CopyTo( abyVolumeId, 4 );
				BitConverter.GetBytes( 0x10 ).CopyTo( abyVolumeId, 12 ); // empty volume label at the end
				byte[] abyAnsiPath = Encoding.ASCII.GetBytes( Path + "\0" );
				byte[] abyUnicodePath = Encoding.Unicode.GetBytes( Path + "\0" );

				int nVolumeId = LinkInfoHeaderSize;
				int nLocalBasePath = nVolumeId + abyVolumeId.Length;
				int nCommonPathSuffix = nLocalBasePath + abyAnsiPath.Length;
				int nLocalBasePathUnicode = nCommonPathSuffix + 1;
				int nCommonPathSuffixUnicode = nLocalBasePathUnicode + abyUnicodePath.Length;

				bwLink.Write( nCommonPathSuffixUnicode + 2 );   // LinkInfoSize
				bwLink.Write( LinkInfoHeaderSize );
				bwLink.Write( VolumeIDAndLocalBasePath );
				bwLink.Write( nVolumeId );
				bwLink.Write( nLocalBasePath );
				bwLink.Write( 0 );                              // CommonNetworkRelativeLinkOffset
				bwLink.Write( nCommonPathSuffix );
				bwLink.Write( nLocalBasePathUnicode );
				bwLink.Write( nCommonPathSuffixUnicode );
				bwLink.Write( abyVolumeId );
				bwLink.Write( abyAnsiPath );
				bwLink.Write( (byte)0 );                        // CommonPathSuffix
				bwLink.Write( abyUnicodePath );
				bwLink.Write( (ushort)0 );                      // CommonPathSuffixUnicode

				// ExtraData: the terminal block only
				bwLink.Write( 0u );
			}
		}

		/// <summary>
		/// Reads the local path (base path and suffix) of a LinkInfo structure
		/// </summary>
		private static string ReadLinkInfoPath( byte[] abyLink, int nLinkInfo )
		{
			int nHeaderSize = BitConverter.ToInt32( abyLink, nLinkInfo + 4 );
			uint dwFlags = BitConverter.ToUInt32( abyLink, nLinkInfo + 8 );
			if( ( dwFlags & VolumeIDAndLocalBasePath ) == 0 )
				return null;

			if( nHeaderSize >= LinkInfoHeaderSize )
				return ReadString( abyLink, nLinkInfo + BitConverter.ToInt32( abyLink, nLinkInfo + 28 ), Encoding.Unicode ) +
				       ReadString( abyLink, nLinkInfo + BitConverter.ToInt32( abyLink, nLinkInfo + 32 ), Encoding.Unicode );

			return ReadString( abyLink, nLinkInfo + BitConverter.ToInt32( abyLink, nLinkInfo + 16 ), Encoding.Default ) +
			       ReadString( abyLink, nLinkInfo + BitConverter.ToInt32( abyLink, nLinkInfo + 24 ), Encoding.Default );
		}

		/// <summary>
		/// Reads a null-terminated string
		/// </summary>
		private static string ReadString( byte[] abyData, int nOffset, Encoding enc )
		{
			int nCharSize = enc == Encoding.Unicode ? 2 : 1;
			int nEnd = nOffset;
			while( ( nEnd + nCharSize <= abyData.Length ) && ( ( abyData[nEnd] != 0 ) || ( abyData[nEnd + nCharSize - 1] != 0 ) ) )
				nEnd += nCharSize;

			return enc.GetString( abyData, nOffset, nEnd - nOffset );
		}

		private static byte[] SubArray( byte[] abyData, int nOffset, int nLength )
		{
			byte[] abyResult = new byte[nLength];
			Array.Copy( abyData, nOffset, abyResult, 0, nLength );
			return abyResult;
		}
	}
}
