using Microsoft.Win32;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System;

namespace TechWriterInstaller
{
	/// <summary>
	/// Describes an Microsoft Office version and all its options.
	/// </summary>
	public class OfficeVersion
	{
		/// <summary>
		/// Registry subkey name exactly as found, for example "14.0". Every registry path for this
		/// version is built from it.
		/// </summary>
		private string m_strVersion;
		private double m_dVersion;

		public const double MinOfficeVersion = 12;

		/// <summary>
		/// Creates a new OfficeVersion object which describes a version of Office.
		/// </summary>
		/// <param name="strVersion">The version as a string. This is the Office registry key value.</param>
		/// <param name="dVersion">The version as a float (12.0, 13.0, 14.0), the same way it is stored in the registry.</param>
		public OfficeVersion( string strVersion, double dVersion )
		{
			m_strVersion = strVersion;
			m_dVersion = dVersion;
		}

		/// <summary>
		/// Lists Office versions from the subkey names under HKCU Software\Microsoft\Office. A name
		/// like "14.0" parses to 14.0 and is kept. "11.0" is below MinOfficeVersion and a name like
		/// "Common" does not parse, so both are skipped. Returns an empty list when the key is
		/// absent.
		/// </summary>
		public static IReadOnlyList<OfficeVersion> DiscoverOfficeVersions()
		{
			List<OfficeVersion> lstVersions = new List<OfficeVersion>();

			using( RegistryKey rkCurVers =
			       	Registry.CurrentUser.OpenSubKey( @"Software\Microsoft\Office" ) )
			{
				if( rkCurVers != null )
				{
					string[] rgstrSubKeyNames = rkCurVers.GetSubKeyNames();
					foreach( string name in rgstrSubKeyNames )
					{
						double dVersion;
						// Invariant culture, so "14.0" also parses under locales that use a comma
						// as the decimal separator.
						if( double.TryParse( name, NumberStyles.Float, CultureInfo.InvariantCulture, out dVersion ) && ( dVersion >= MinOfficeVersion ) )
							lstVersions.Add( new OfficeVersion( name, dVersion ) );
					}
				}
			}

			return lstVersions;
		}

		public string VersionText
		{
			get { return m_strVersion; }
		}

		public double Version
		{
			get { return m_dVersion; }
		}

		public string GetWorkgroupTemplateFolderPath()
		{
			return GetSettingValue( "SharedTemplates" );
		}

		public string GetPersonalTemplateFolderPath()
		{
			// Null when the Common\General key or the value is missing; an empty value is treated
			// the same way.
			string path = GetSettingValue( "UserTemplates" );
			if( string.IsNullOrEmpty( path ) )
				// The default install location for writer templates 
				path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
				                     @"Microsoft\Templates" );

			return path;
		}

		public string GetStartupPath()
		{
			// With no setting the result is %APPDATA%\Microsoft\Word\Startup.
			string path = GetSettingValue( "Startup" );
			if( string.IsNullOrEmpty( path ) )
				path = "Startup";
			return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
			                     @"Microsoft\Word\" + path );
		}

		/// <summary>
		/// Adds strPath to Word's trusted locations unless an existing entry already points to it.
		/// Does nothing when the Word or Trusted Locations key is missing.
		/// </summary>
		public void AddTrustedLocation( string strDescription, string strPath )
		{
			bool bLocationSet = false;

			using( RegistryKey rkWord = OpenWordRegistryKey() )
			using( RegistryKey rkTrustedLocations =
				rkWord?.OpenSubKey( @"Security\Trusted Locations", true ) )
			{
				if( rkTrustedLocations != null )
				{
					//See if our location is already added
					string[] rgstrKeyNames = rkTrustedLocations.GetSubKeyNames();
					foreach( string key in rgstrKeyNames )
					{
						using( RegistryKey rkTrusted = rkTrustedLocations.OpenSubKey( key ) )
						{
							//Fix for bug release in 3.0b4, etvars are already expanded when written. They will confuse Word.
							string existingDir = Environment.ExpandEnvironmentVariables(rkTrusted.GetValue("Path", string.Empty).ToString());
							if (string.Equals(existingDir, strPath)) 
							{
								bLocationSet = true;
								break;
							}
						}
					}

					if( !bLocationSet )
					{
						// Uses the first free LocationN name, starting at Location0.
						int dwLocationNumber = 0;
						string strLocationKey;
						do
						{
							strLocationKey = string.Format( "Location{0}", dwLocationNumber++ );

							using( RegistryKey rkTrusted = rkTrustedLocations.OpenSubKey( strLocationKey ) )
							{
								if( rkTrusted == null )
									break;
							}
						} while( dwLocationNumber < 10000 ); // Who on earth will ever need this many??? Word will probably get very slow at this amount.


						using( RegistryKey rkTrusted = rkTrustedLocations.CreateSubKey( strLocationKey ) )
						{
							rkTrusted.SetValue( "Description", strDescription );
							rkTrusted.SetValue( "Path", strPath );
						}
					}
				}
			}
		}

		public void SetupPersonalTemplateFolderPath()
		{
			using( RegistryKey rkWord = OpenWordRegistryKey() )
			using( RegistryKey rkOptions = rkWord?.OpenSubKey( "Options", true ) )
			{
				// Only fills a missing or empty value, so an existing user setting is kept.
				// ExpandString keeps %APPDATA% unexpanded in the registry.
				if( ( rkOptions != null ) &&
				    string.IsNullOrEmpty( rkOptions.GetValue( "PersonalTemplates", null ) as string ) )
					rkOptions.SetValue( "PersonalTemplates", @"%APPDATA%\Microsoft\Templates",
					                    RegistryValueKind.ExpandString );
			}
		}

		/// <summary>
		/// Opened writable. Returns null when this version has no Word key, which callers handle
		/// with ?.
		/// </summary>
		private RegistryKey OpenWordRegistryKey()
		{
			string strKey = @"Software\Microsoft\Office\" + m_strVersion + @"\Word";
			return Registry.CurrentUser.OpenSubKey( strKey, true );
		}

		private string GetSettingValue( string strSetting )
		{
			string strKey = @"Software\Microsoft\Office\" + m_strVersion + @"\Common\General";
			using( RegistryKey rkStartupPath = Registry.CurrentUser.OpenSubKey( strKey ) )
			{
				if( rkStartupPath != null )
				{
					object objStartupPath = rkStartupPath.GetValue( strSetting );
					if( objStartupPath != null )
						return objStartupPath.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Gets a version text representation of the office version.
		/// </summary>
		/// <returns>The friendly Office version name.</returns>
		public override string ToString()
		{
			// Only 12 and 14 have friendly names. Other versions show the registry text, for
			// example "15.0".
			if( m_dVersion == 12.0 )
				return "Office 2007";
			else if( m_dVersion == 14.0 )
				return "Office 2010";
			return m_strVersion;
		}
	}
}
