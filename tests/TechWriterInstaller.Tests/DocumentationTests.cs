/*
 * Tests plug-in discovery and the documentation provider. TestDocumentation is a [Plugin]
 * IDocInstaller that hands fixed XML to whatever provider it is given. The catalog test checks
 * that PluginCatalog finds and reuses that plug-in and that the content becomes items, filters,
 * templates and links. The placeholder test feeds the same XML directly to a DocProvider, traces
 * each placeholder form, and then checks ShowHelp. For that check it opens a relative link through
 * a recording xdg-open found first on PATH.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Xunit;
using ZENVAREL.Documentation;
using ZENVAREL.Persistence;
using ZENVAREL.Services;
using ZENVAREL.ServicesModel.Plugins;

namespace TechWriterInstaller.Tests
{
	/// <summary>
	/// The documentation plug-in of the test assembly
	/// </summary>
	[Plugin]
	public class TestDocumentation : IDocInstaller
	{
		/// <summary>
		/// The items are chosen to test edge cases: "nolabel" lacks a label and "No id" lacks an
		/// id, and neither is listed by GetItems; "loop" uses a template that refers to itself; and
		/// "nourl" has no link but one of each placeholder form.
		/// </summary>
		public const string Content =
			"<doc><filters><filter type='product'>Writer</filter><filter type='product'>Reader</filter><filter type='level'>Basic</filter></filters>" +
			"<templates><template id='product'>TechWriter</template><template id='loop'>{{loop}}</template></templates>" +
			"<items context='main'>" +
			"<item id='intro' label='Introduction' group='Start'><content>Welcome to {{product}}</content><url>https://docs.vendor.example/{{product}}</url></item>" +
			"<item id='nolabel'><content>x</content></item><item label='No id'/>" +
			"<item id='nourl' label='No link'><content>{{template|missing}} {{template:missing:fallback}} {{edition}} {{property:Name}} {{property:Length:none}} {{property:Absent:none}} {{foo:bar}}</content></item>" +
			"<item id='loop' label='Loop'><content>{{loop}}</content></item>" +
			"</items></doc>";

		/// <summary>
		/// The XML is passed on unchanged; the catalog calls this during RegisterDocumentation, and
		/// the placeholder test calls it directly.
		/// </summary>
		public void RegisterDocumentation( IDocProvider DocumentationProvider )
		{
			DocumentationProvider.AddDocumentationContent( Content );
		}
	}

	public class DocumentationTests
	{
		[Fact]
		public void CatalogHandsOutThePluginThatFillsTheDocumentation()
		{
			var dp = new DocProvider();
			// The scan covers the test assembly and the assembly that holds string; a single
			// installer is expected, so the latter contributes none.
			using( var pc = new PluginCatalog( typeof( TestDocumentation ).Assembly, typeof( string ).Assembly ) )
			{
				var lstInstallers = pc.SelectEnabledPlugins<IDocInstaller>().ToList();
				Assert.IsType<TestDocumentation>( Assert.Single( lstInstallers ) );
				// A second selection returns the same instance, so the catalog keeps the plug-ins
				// it creates instead of building new ones.
				Assert.Same( lstInstallers[0], pc.SelectEnabledPlugins<IDocInstaller>().Single() );

				pc.RegisterDocumentation( dp, null );
			}

			// "{{product}}" resolves through the content's own template to TechWriter, both in the
			// text and in the link.
			Assert.Equal( "Welcome to TechWriter", dp.GetContent( "main", "intro", null ) );
			Assert.Equal( new Uri( "https://docs.vendor.example/TechWriter" ), dp.GetUri( "main", "intro" ) );
			// An unknown item id yields an empty string rather than an exception.
			Assert.Equal( string.Empty, dp.GetContent( "main", "absent", null ) );
			// Sorted before comparing because the order of filter values is not asserted.
			Assert.Equal( new[] { "Reader", "Writer" }, dp.GetFilterValues( "product" ).OrderBy( x => x ) );

			var diIntro = dp.GetItems( "main" ).First();
			// Items keep document order and skip the two entries without an id or label.
			Assert.Equal( new[] { "intro", "nourl", "loop" }, dp.GetItems( "main" ).Select( x => x.Id ) );
			Assert.Equal( "Start", diIntro.Group );
		}

		[Fact]
		public void DiscoveryFailsOnlyInDeclaredContainers()
		{
			// A dynamic assembly with no PluginContainerAttribute yields no plug-ins and no error;
			// an empty one that declares itself a container makes the catalog constructor throw.
			AssemblyBuilder abUndeclared = AppDomain.CurrentDomain.DefineDynamicAssembly( new AssemblyName( "Undeclared" ), AssemblyBuilderAccess.Run );
			using( var pc = new PluginCatalog( abUndeclared ) )
				Assert.Empty( pc.SelectEnabledPlugins<IDocInstaller>() );

			AssemblyBuilder abDeclared = AppDomain.CurrentDomain.DefineDynamicAssembly( new AssemblyName( "Declared" ), AssemblyBuilderAccess.Run,
				new[] { new CustomAttributeBuilder( typeof( PluginContainerAttribute ).GetConstructor( new[] { typeof( bool ) } ), new object[] { true } ) } );
			Assert.Throws<PluginDiscoveryException>( () => new PluginCatalog( abDeclared ) );
		}

		[Fact]
		public void PlaceholdersTemplatesAndHelpRules()
		{
			var dp = new DocProvider();
			// Added before the content: "edition" fills {{edition}}, but the content's own
			// "product" template wins over this one, as the intro check shows.
			dp.AddTemplate( "product", "Overridden" );
			dp.AddTemplate( "edition", "Pro" );
			new TestDocumentation().RegisterDocumentation( dp );

			// Trace for the third argument "Tests": {{template|missing}} gives the no-template
			// error, the fallback form gives "fallback", and {{edition}} gives "Pro". Properties
			// are read from the string, so Name gives null and Length gives 5, while an absent
			// property with a fallback gives "none". The unknown prefix in {{foo:bar}} is left as
			// its inner text.
			Assert.Equal( "Error: no template named missing fallback Pro null 5 none foo:bar", dp.GetContent( "main", "nourl", "Tests" ) );
			Assert.Equal( "Welcome to TechWriter", dp.GetContent( "main", "intro", null ) );
			Assert.StartsWith( "Error: possible circulare template reference", dp.GetContent( "main", "loop", null ) );

			// ShowHelp fails both for an item with no link and for an unknown item, and the
			// exception names the context.
			Assert.Throws<DocProviderException>( () => dp.ShowHelp( "main", "nourl", null ) );
			var ex = Assert.Throws<DocProviderException>( () => dp.ShowHelp( "main", "absent", null ) );
			Assert.Equal( "main", ex.Context );

			// A relative link opens under the documentation base page, through a recording xdg-open
			dp.AddDocumentationContent( "<doc><items context='help'><item id='save' label='Save'><url>help/save.html</url></item></items></doc>" );
			// A fresh temp folder holds a shell script named xdg-open that writes its first
			// argument to "opened"; prepending the folder to PATH makes it the opener that gets
			// run.
			string strFolder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
			string strOpener = Path.Combine( strFolder, "xdg-open" ), strOpened = Path.Combine( strFolder, "opened" ), strPath = Environment.GetEnvironmentVariable( "PATH" );
			File.WriteAllText( strOpener, "#!/bin/sh\necho \"$1\" > \"" + strOpened + "\"\n" );
			Process.Start( "chmod", "+x \"" + strOpener + "\"" ).WaitForExit();
			AppServices.Register<IWebDestinations>( new WebDestinations { DocumentationBasePage = new Uri( "https://docs.example.com/guide/" ) } );
			try
			{
				Environment.SetEnvironmentVariable( "PATH", strFolder + Path.PathSeparator + strPath );
				dp.ShowHelp( "help", "save", "Tests" );
				// The opener runs as a separate process, so the test polls up to 100 × 50 ms = 5 s
				// until the file ends with echo's trailing newline, which shows that the write is
				// complete.
				for( int i = 0; i < 100 && !( File.Exists( strOpened ) && File.ReadAllText( strOpened ).EndsWith( "\n" ) ); i++ )
					Thread.Sleep( 50 );
				Assert.Equal( "https://docs.example.com/guide/help/save.html?utm_campaign=Tests", File.ReadAllText( strOpened ).Trim() );
			}
			finally
			{
				// PATH and the registered service are restored so later tests see the real opener
				// and no base page.
				Environment.SetEnvironmentVariable( "PATH", strPath );
				AppServices.Remove<IWebDestinations>();
			}
		}
	}
}
