using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using ZENVAREL.Persistence;
using ZENVAREL.ServicesModel.ErrorHandling;

namespace ZENVAREL.Localization.License
{
	/// <summary>
	/// Imports and checks the licence of the application. A licence is an XML file with an enveloped
	/// XML signature made by the holder of the certificate that signed the running program.
	/// </summary>
	public static class RegistrationManager
	{
		/// <summary>
		/// The registry value that holds the imported licence
		/// </summary>
		private const string c_strLicenseValue = @"License";

		/// <summary>
		/// Asks the user for a licence file, checks it and stores it
		/// </summary>
		/// <param name="Owner">The window that owns the file dialog</param>
		/// <returns>True when a valid licence was stored, false when the user cancelled</returns>
		/// <exception cref="LicenseException">The chosen file is not a valid licence</exception>
		public static bool PromptForLicense( IWin32Window Owner )
		{
			string strFileName;
			using( OpenFileDialog ofd = new OpenFileDialog { Title = @"Import license file", Filter = @"License files (*.lic)|*.lic" } )
			{
				if( ofd.ShowDialog( Owner ) != DialogResult.OK )
					return false;
				strFileName = ofd.FileName;
			}

			string strLicense;
			try
			{
				strLicense = File.ReadAllText( strFileName );
			}
			catch( Exception ex ) when( ( ex is IOException ) || ( ex is UnauthorizedAccessException ) )
			{
				throw new LicenseException( "The license file could not be read: " + ex.Message, ex );
			}

			if( !IsValidLicense( strLicense ) )
				throw new LicenseException( "The file " + Path.GetFileName( strFileName ) + " is not a valid license for this product. Please import the license file that you received with your purchase." );

			using( RegistryKey rkApp = KnownLocations.UserAppDataRegistry( false ) )
				rkApp.SetValue( c_strLicenseValue, strLicense );

			return true;
		}

		/// <summary>
		/// Checks the stored licence
		/// </summary>
		/// <returns>True only when a valid licence is stored</returns>
		public static bool GetLicense()
		{
			try
			{
				using( RegistryKey rkApp = KnownLocations.UserAppDataRegistry( false ) )
					return ( rkApp.GetValue( c_strLicenseValue ) is string strLicense ) && IsValidLicense( strLicense );
			}
			catch( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Verifies the licence's signature against the certificate that signed the running program
		/// </summary>
		private static bool IsValidLicense( string strLicense )
		{
			try
			{
				// Throws when the program carries no signature: then no licence is valid
				var certSigner = new X509Certificate2( X509Certificate.CreateFromSignedFile( Application.ExecutablePath ) );

				var xdLicense = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
				xdLicense.LoadXml( strLicense );

				XmlNodeList xnlSignatures = xdLicense.GetElementsByTagName( "Signature", SignedXml.XmlDsigNamespaceUrl );
				if( ( xnlSignatures.Count != 1 ) || ( xnlSignatures[0].ParentNode != xdLicense.DocumentElement ) )
					return false;

				var sxLicense = new SignedXml( xdLicense );
				sxLicense.LoadXml( (XmlElement)xnlSignatures[0] );

				// Enveloped: the one reference must cover the whole document
				if( ( sxLicense.SignedInfo.References.Count != 1 ) || ( ( (Reference)sxLicense.SignedInfo.References[0] ).Uri != string.Empty ) )
					return false;

				return sxLicense.CheckSignature( certSigner, true );
			}
			catch( Exception )
			{
				return false;
			}
		}
	}
}
