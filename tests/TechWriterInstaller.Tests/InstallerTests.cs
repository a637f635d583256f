/*
 * Tests the Word template installer against a made-up Office version, 97.0, under the current
 * user's registry. xUnit builds a new instance for each test, so the constructor creates fresh
 * Trusted Locations, Options and startup keys and a unique destination folder, and Dispose removes
 * them. Package builds a template package as an in-memory zip from a manifest and dummy files,
 * which TemplatePackage reads. Later tests cover version discovery, package rules that reject bad
 * entries or names outside the folder, and an update check served by a local HttpListener.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using IXTEREN.Shell;
using Microsoft.Win32;
using Xunit;

namespace TechWriterInstaller.Tests
{
	public class InstallerTests : IDisposable
	{
		private const string OfficeKey = @"Software\Microsoft\Office\";
		private const string TestVersion = "97.0";   // no real Office has it
		/// <summary>
		/// A new folder name for each test instance, so installs never see files from another test.
		/// </summary>
		private readonly string m_strDestination = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );
		private readonly OfficeVersion m_Version = new OfficeVersion( TestVersion, 97 );

		/// <summary>
		/// Creates the keys the installer writes into, and a unique Startup value so each test has
		/// its own startup folder.
		/// </summary>
		public InstallerTests()
		{
			Registry.CurrentUser.CreateSubKey( OfficeKey + TestVersion + @"\Word\Security\Trusted Locations" ).Close();
			Registry.CurrentUser.CreateSubKey( OfficeKey + TestVersion + @"\Word\Options" ).Close();
			using( RegistryKey rkGeneral = Registry.CurrentUser.CreateSubKey( OfficeKey + TestVersion + @"\Common\General" ) )
				rkGeneral.SetValue( "Startup", "Startup-" + Guid.NewGuid() );
		}

		public void Dispose()
		{
			// Read first, while the keys set up by the constructor still exist, so that folder can
			// be deleted too.
			string strStartup = m_Version.GetStartupPath();
			Registry.CurrentUser.DeleteSubKeyTree( OfficeKey + TestVersion, false );
			foreach( string strFolder in new[] { m_strDestination, strStartup } )
				if( Directory.Exists( strFolder ) )
					Directory.Delete( strFolder, true );
		}

		private static string Template( string strId, string strName )
		{
			return $"<template id='{strId}'><name>{strName}</name><version>1.0</version></template>";
		}

		/// <summary>
		/// leaveOpen keeps the MemoryStream usable after the archive is disposed, and its position
		/// is reset to 0 so TemplatePackage reads from the start; each listed file holds "content
		/// of" plus its name.
		/// </summary>
		private static TemplatePackage Package( string strTemplates, params string[] astrFiles )
		{
			var msPackage = new MemoryStream();
			using( var zaPackage = new ZipArchive( msPackage, ZipArchiveMode.Create, true ) )
			{
				using( var swManifest = new StreamWriter( zaPackage.CreateEntry( "TemplateManifest.xml" ).Open() ) )
					swManifest.Write( "<template-manifest><templates>" + strTemplates + "</templates></template-manifest>" );
				foreach( string strFile in astrFiles )
					using( var swFile = new StreamWriter( zaPackage.CreateEntry( strFile ).Open() ) )
						swFile.Write( "content of " + strFile );
			}
			msPackage.Position = 0;
			return new TemplatePackage( msPackage );
		}

		[Fact]
		public void InstallCopiesTheChosenTemplatesTrustsTheFolderOnceAndLinksTheRibbon()
		{
			// Four manifest entries but only three files. The Ribbon entry is exposed as Ribbon
			// rather than in Templates, and Missing, whose file is absent, is not listed.
			var tpPackage = Package( Template( "Ribbon", "TechWriter.dotm" ) + Template( "Manual", "Manual.dotx" ) + Template( "Article", "Article.dotx" ) +
			                         Template( "Missing", "Missing.dotx" ), "TechWriter.dotm", "Manual.dotx", "Article.dotx" );
			Assert.Equal( new[] { "Manual.dotx", "Article.dotx" }, tpPackage.Templates.Select( x => x.Name ) );
			tpPackage.Ribbon.Install = tpPackage.Ribbon.AutoLoad = true;
			tpPackage.Templates.First().Install = true;

			var tiInstaller = new TemplateInstaller( tpPackage, m_strDestination, m_Version ) { SetupPersonalTemplateFolders = true };
			Assert.Empty( tiInstaller.FindConflicts( m_strDestination ) );
			// A second Install must also succeed without adding another trusted location, as the
			// Single check below proves.
			Assert.True( tiInstaller.Install() );
			Assert.True( tiInstaller.Install() );

			// Only the chosen Manual template and the ribbon are copied; Article was left
			// unselected.
			Assert.Equal( new[] { "Manual.dotx", "TechWriter.dotm" }, Directory.GetFiles( m_strDestination ).Select( Path.GetFileName ).OrderBy( x => x ) );
			Assert.Equal( "content of Manual.dotx", File.ReadAllText( Path.Combine( m_strDestination, "Manual.dotx" ) ) );
			// Once installed, both copied files count as conflicts for the same folder, ribbon
			// first.
			Assert.Equal( new[] { "TechWriter.dotm", "Manual.dotx" }, tiInstaller.FindConflicts( m_strDestination ).Select( x => x.Name ) );

			using( RegistryKey rkTrusted = Registry.CurrentUser.OpenSubKey( OfficeKey + TestVersion + @"\Word\Security\Trusted Locations" ) )
			using( RegistryKey rkLocation = rkTrusted.OpenSubKey( Assert.Single( rkTrusted.GetSubKeyNames() ) ) )
				Assert.Equal( m_strDestination, rkLocation.GetValue( "Path" ) );

			// PersonalTemplates is stored unexpanded; DoNotExpandEnvironmentNames reads the raw
			// %APPDATA% text.
			using( RegistryKey rkOptions = Registry.CurrentUser.OpenSubKey( OfficeKey + TestVersion + @"\Word\Options" ) )
				Assert.Equal( @"%APPDATA%\Microsoft\Templates", rkOptions.GetValue( "PersonalTemplates", null, RegistryValueOptions.DoNotExpandEnvironmentNames ) );

			// The ribbon is loaded through a shortcut in the startup folder that points at the
			// installed .dotm.
			string strLink = Path.Combine( m_Version.GetStartupPath(), "TechWriter.lnk" );
			Assert.Equal( Path.Combine( m_strDestination, "TechWriter.dotm" ), new ShellLink( strLink ).Path );
		}

		[Fact]
		public void PackageRulesRejectIncompleteEntriesAndNamesOutsideTheFolder()
		{
			// A manifest entry without an id, a name or a version makes the package constructor
			// throw ArgumentOutOfRangeException.
			Assert.Throws<ArgumentOutOfRangeException>( () => Package( "<template><name>a.dotx</name><version>1</version></template>", "a.dotx" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => Package( "<template id='a'><version>1</version></template>", "a.dotx" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => Package( "<template id='a'><name>a.dotx</name></template>", "a.dotx" ) );

			// "../" would place the file beside the destination folder. ToList forces the lazy
			// FindConflicts to run, and both it and Install must throw InvalidDataException before
			// anything is written outside the folder.
			var tpEscaping = Package( Template( "Evil", "../evil.dotx" ), "../evil.dotx" );
			tpEscaping.Templates.Single().Install = true;
			var tiInstaller = new TemplateInstaller( tpEscaping, m_strDestination, m_Version );
			Assert.Throws<InvalidDataException>( () => tiInstaller.FindConflicts( m_strDestination ).ToList() );
			Assert.Throws<InvalidDataException>( () => tiInstaller.Install() );
			Assert.False( File.Exists( Path.Combine( m_strDestination, "..", "evil.dotx" ) ) );
		}

		[Fact]
		public void DiscoveryKeepsNumericVersionsFrom12AndReadsTheCommonSettings()
		{
			// Version 11.0 is below 12 and "97.0 Tools" is not numeric, so discovery must skip
			// both while keeping 97.0.
			Registry.CurrentUser.CreateSubKey( OfficeKey + "11.0" ).Close();
			Registry.CurrentUser.CreateSubKey( OfficeKey + "97.0 Tools" ).Close();
			using( RegistryKey rkGeneral = Registry.CurrentUser.CreateSubKey( OfficeKey + TestVersion + @"\Common\General" ) )
			{
				rkGeneral.SetValue( "SharedTemplates", "/srv/shared" );
				rkGeneral.SetValue( "UserTemplates", "/home/templates" );
			}
			try
			{
				var lstFound = OfficeVersion.DiscoverOfficeVersions().Select( x => x.VersionText ).ToList();
				Assert.Contains( TestVersion, lstFound );
				Assert.DoesNotContain( "11.0", lstFound );
				Assert.DoesNotContain( "97.0 Tools", lstFound );

				Assert.Equal( "/srv/shared", m_Version.GetWorkgroupTemplateFolderPath() );
				Assert.Equal( "/home/templates", m_Version.GetPersonalTemplateFolderPath() );
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree( OfficeKey + "11.0", false );
				Registry.CurrentUser.DeleteSubKeyTree( OfficeKey + "97.0 Tools", false );
			}
		}

		private static UpdateCheckResult CheckForUpdate( string strManifest )
		{
			// The address of the test assembly's UpdateCheckUrl setting
			const string strPrefix = "http://127.0.0.1:8766/Resources/Templates/Downloads/";
			// The listener answers one request only: the manifest when the query's Id is "TWTI",
			// otherwise "<wrong-id/>", so a wrong Id shows up as no update.
			using( var hlServer = new HttpListener() )
			using( var mreDone = new ManualResetEventSlim() )
			{
				hlServer.Prefixes.Add( strPrefix );
				hlServer.Start();
				hlServer.BeginGetContext( ar =>
				{
					var ctx = hlServer.EndGetContext( ar );
					byte[] abyManifest = Encoding.UTF8.GetBytes( ctx.Request.QueryString["Id"] == "TWTI" ? strManifest : "<wrong-id/>" );
					ctx.Response.OutputStream.Write( abyManifest, 0, abyManifest.Length );
					ctx.Response.Close();
				}, null );

				UpdateCheckResult ucrResult = null;
				var ucChecker = new UpdateChecker( "TWTI", new Version( 1, 0, 0, 0 ) );
				ucChecker.UpdateCheckComplete += ( sender, e ) => { ucrResult = e; mreDone.Set(); };
				ucChecker.BeginUpdateCheck();
				// The check reports through its event, so the test waits up to 10 s for the result
				// before returning it.
				Assert.True( mreDone.Wait( 10000 ) );
				return ucrResult;
			}
		}

		[Fact]
		public void UpdateCheckOffersOnlyANewerInstaller()
		{
			// {0} takes the installer version offered, compared against the checker's 1.0.0.0.
			const string Manifest = "<template-manifest><installer><version>{0}</version><update-url>https://www.vendor.example/dl</update-url></installer></template-manifest>";

			var ucrNewer = CheckForUpdate( string.Format( Manifest, "1.2.0.0" ) );
			Assert.True( ucrNewer.UpdateAvailable );
			// The update URL is returned with "?Id=TWTI" appended.
			Assert.Equal( "https://www.vendor.example/dl?Id=TWTI", ucrNewer.UpdateUrl );

			// An equal version offers no update, and neither does a truncated manifest.
			Assert.False( CheckForUpdate( string.Format( Manifest, "1.0.0.0" ) ).UpdateAvailable );
			Assert.False( CheckForUpdate( "<template-manifest><installer>" ).UpdateAvailable );
		}
	}
}
