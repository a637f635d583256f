/*
 * Tests framework helpers. AppServices must keep one service per interface type and honour its
 * rules for missing services and for replacing the Id. WebDestinations must find properties and
 * custom names. NameCreationService must create and validate names, and ValueOrDefault must read
 * typed XML values. Subscriber must enforce its length limits and Sanitize must fix data that
 * bypassed them. The NLog InvariantCulture wrapper must render under the invariant UI culture and
 * then restore the caller's. Tests that change global state (services, the Id, the thread's
 * culture) restore it in finally.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using NLog;
using NLog.Layouts;
using Xunit;
using ZENVAREL.Persistence;
using ZENVAREL.Services;
using ZENVAREL.ServicesModel.ErrorHandling;
using ZENVAREL.ServicesModel.Factory;
using ZENVAREL.ServicesModel.Persistence;

namespace TechWriterInstaller.Tests
{
	public class FrameworkTests
	{
		/// <summary>
		/// Private marker types so registrations cannot clash with real services; IMissing is never
		/// registered.
		/// </summary>
		private interface IRegistered { }
		private interface IMissing { }
		private sealed class Registered : IRegistered { }
		/// <summary>
		/// Derives from Component but is a different type; it holds a "Component" name in the
		/// naming test.
		/// </summary>
		private sealed class Other : Component { }

		[Fact]
		public void AppServicesRegistersByTypeAndRefusesDuplicates()
		{
			var svc = new Registered();
			AppServices.Register<IRegistered>( svc );
			try
			{
				Assert.Same( svc, AppServices.GetService<IRegistered>() );
				// Lookup goes by the registered interface type only; asking for the concrete class
				// returns null.
				Assert.Null( AppServices.GetService<Registered>() );
				Assert.Throws<ArgumentException>( () => AppServices.Register<IRegistered>( new Registered() ) );

				IRegistered seen = null;
				// Optionally runs the action and returns true when the service exists; the
				// two-type form returns the lambda's result, or the given default when the service
				// is missing.
				Assert.True( AppServices.Optionally<IRegistered>( x => seen = x ) );
				Assert.Same( svc, seen );
				Assert.Equal( "found", AppServices.Optionally<IRegistered, string>( "none", x => "found" ) );
			}
			finally
			{
				AppServices.Remove<IRegistered>();
			}
			Assert.Null( AppServices.GetService<IRegistered>() );
		}

		[Fact]
		public void AppServicesMissingServiceRules()
		{
			// Require and GetRequiredService throw when the service is missing, but Expect still
			// calls its action with null. Optionally returns false without calling its action,
			// since the throwing lambda would otherwise fail the test.
			Assert.Throws<InvalidOperationException>( () => AppServices.Require<IMissing>( x => { } ) );
			Assert.Throws<InvalidOperationException>( () => AppServices.GetRequiredService<IMissing>() );

			bool bCalled = false;
			AppServices.Expect<IMissing>( x => bCalled = ( x == null ) );
			Assert.True( bCalled );
			Assert.False( AppServices.Optionally<IMissing>( x => throw new InvalidOperationException() ) );
			Assert.Equal( "none", AppServices.Optionally<IMissing, string>( "none", x => "found" ) );
		}

		[Fact]
		public void AppServicesIdIsReplacedOnlyWhenAsked()
		{
			string strOriginal = AppServices.Id;
			try
			{
				AppServices.SetId( "First", true );
				// Without the flag an existing Id cannot be replaced; once it is set to an empty
				// string, a plain SetId succeeds, so empty counts as unset.
				Assert.Throws<InvalidOperationException>( () => AppServices.SetId( "Second" ) );
				Assert.Equal( "First", AppServices.Id );
				AppServices.SetId( "", true );
				AppServices.SetId( "Second" );
				Assert.Equal( "Second", AppServices.Id );
			}
			finally
			{
				AppServices.SetId( strOriginal, true );
			}
		}

		[Fact]
		public void WebDestinationsFindsPropertiesAndCustomNames()
		{
			var wd = new WebDestinations { HomePage = new Uri( "https://www.vendor.example/" ) };
			wd.Add( "Support", new Uri( "https://www.vendor.example/support" ) );

			// Get finds public Uri properties by name as well as names added with Add. The match
			// is case-sensitive, so "homepage" is not found. BuyNowPage is a known but unset
			// destination: Find returns null for it while Get throws, as it does for an unknown
			// name. Adding an existing name throws.
			Assert.Equal( wd.HomePage, wd.Get( "HomePage" ) );
			Assert.Equal( new Uri( "https://www.vendor.example/support" ), wd.Find( "Support" ) );
			Assert.Null( wd.Find( "BuyNowPage" ) );
			Assert.Null( wd.Find( "homepage" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => wd.Get( "BuyNowPage" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => wd.Get( "Nowhere" ) );
			Assert.Throws<ArgumentException>( () => wd.Add( "Support", wd.HomePage ) );

			var lstNames = wd.Destinations.ToList();
			// Custom names come first in Destinations, ahead of the property names.
			Assert.Equal( "Support", lstNames[0] );
			Assert.Contains( "HomePage", lstNames );
			Assert.Contains( "YouTubePage", lstNames );
		}

		[Fact]
		public void NameCreationSuffixRules()
		{
			var ncs = new NameCreationService();
			// A bare "Foo" and names with other text after the prefix, such as "FooBar1", do not
			// count, giving Foo1; the next three lines fix the expected suffix for given sets of
			// taken numbers.
			Assert.Equal( "Foo1", ncs.CreateName( new[] { "Foo", "FooBar1", "Bar2" }, "Foo" ) );
			Assert.Equal( "Foo2", ncs.CreateName( new[] { "Foo3", "Foo5" }, "Foo" ) );
			Assert.Equal( "Foo3", ncs.CreateName( new[] { "Foo2" }, "Foo" ) );
			Assert.Equal( "Foo5", ncs.CreateName( new[] { "Foo1", "Foo4" }, "Foo" ) );

			using( var cContainer = new Container() )
			{
				cContainer.Add( new Component(), "Component1" );
				cContainer.Add( new Component(), "Component2" );
				cContainer.Add( new Other(), "Component7" );
				// Component1 and Component2 are taken and Component7 belongs to an Other; the
				// expected new name is Component3.
				Assert.Equal( "Component3", ncs.CreateName( cContainer, typeof( Component ) ) );
			}

			// A letter-first identifier with an underscore and digit is valid; all-digit,
			// digit-first and space or punctuation names are not, and ValidateName rejects "_"
			// with ArgumentOutOfRangeException.
			Assert.True( ncs.IsValidName( "Name_1" ) );
			Assert.False( ncs.IsValidName( "123" ) );
			Assert.False( ncs.IsValidName( "my name!" ) );
			Assert.False( ncs.IsValidName( "1abc" ) );
			ncs.ValidateName( "Name_1" );
			Assert.Throws<ArgumentOutOfRangeException>( () => ncs.ValidateName( "_" ) );
			// A pattern given to the constructor replaces the default rule, so a digits-only
			// pattern rejects "Name".
			Assert.False( new NameCreationService( "^[0-9]+$" ).IsValidName( "Name" ) );
		}

		[Fact]
		public void XmlValuesOrTheirDefaults()
		{
			var xd = new XmlDocument();
			xd.LoadXml( "<s><flag>true</flag><count>42</count><state>Registered</state><bad>Unknown</bad><text>yes</text></s>" );
			XmlNode xn = xd.DocumentElement;

			// The value is parsed as the default's type; a missing child, a null node or an
			// unknown enum name yields the default. Text that is not a boolean, such as "yes",
			// throws FormatException instead.
			Assert.True( xn.ValueOrDefault( "flag", false ) );
			Assert.True( xn.ValueOrDefault( "nothing", true ) );
			Assert.Equal( 42, xn.ValueOrDefault( "count", 0 ) );
			Assert.Equal( 7, xn.ValueOrDefault( "nothing", 7 ) );
			Assert.Equal( TrialState.Registered, xn.ValueOrDefault( "state", TrialState.Invalid ) );
			Assert.Equal( TrialState.TrialActive, xn.ValueOrDefault( "bad", TrialState.TrialActive ) );
			Assert.Equal( TrialState.TrialExpired, xn.ValueOrDefault( "nothing", TrialState.TrialExpired ) );
			Assert.Equal( 3, ( (XmlNode)null ).ValueOrDefault( "count", 3 ) );
			Assert.Throws<FormatException>( () => xn.ValueOrDefault( "text", false ) );
		}

		/// <summary>
		/// Reading through the DataContractSerializer skips the constructor's checks, so the test
		/// can build Subscriber objects whose values break its limits.
		/// </summary>
		private static Subscriber Deserialize( string strMembers )
		{
			string strXml = "<Subscriber xmlns='http://schemas.datacontract.org/2004/07/ZENVAREL.Services'>" + strMembers + "</Subscriber>";
			return (Subscriber)new DataContractSerializer( typeof( Subscriber ) ).ReadObject( new MemoryStream( Encoding.UTF8.GetBytes( strXml ) ) );
		}

		[Fact]
		public void SubscriberLimitsAndSanitize()
		{
			string strLong = new string( 'a', Subscriber.MaximumNameLength + 1 );
			// 95 letters plus "@example.com" make a 107-character address, which the constructor
			// refuses and Sanitize later cuts to MaximumEmailLength.
			var maLong = new MailAddress( new string( 'b', 95 ) + "@example.com" );
			Assert.Throws<ArgumentNullException>( () => new Subscriber( null, "A", "B" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => new Subscriber( maLong, "A", "B" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => new Subscriber( new MailAddress( "a@example.com" ), strLong, "B" ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => new Subscriber( new MailAddress( "a@example.com" ), "A", strLong ) );
			// Null names become empty strings.
			Assert.Equal( string.Empty, new Subscriber( new MailAddress( "a@example.com" ), null, null ).LastName );

			var subLong = Deserialize( "<EmailAddress>" + maLong.Address + "</EmailAddress><FirstName>" + strLong + "</FirstName><LastName>" + strLong + "</LastName>" );
			// Sanitize cuts each field to its limit and returns true; with no email address it
			// returns false, still replacing the missing last name with an empty string.
			Assert.True( subLong.Sanitize() );
			Assert.Equal( Subscriber.MaximumEmailLength, subLong.EmailAddress.Length );
			Assert.Equal( Subscriber.MaximumNameLength, subLong.FirstName.Length );
			Assert.Equal( Subscriber.MaximumNameLength, subLong.LastName.Length );

			var subNoEmail = Deserialize( "<FirstName>Jane</FirstName>" );
			Assert.False( subNoEmail.Sanitize() );
			Assert.Equal( string.Empty, subNoEmail.LastName );
		}

		[Fact]
		public void InvariantCultureRendersUnderTheInvariantUICulture()
		{
			// A test renderer prints the current UI culture's name in brackets; inside the wrapper
			// it must print "[]", the invariant culture's empty name, and outside it "[fr-FR]".
			LogManager.Setup().SetupExtensions( ext => ext.RegisterLayoutRenderer<InvariantCultureLayoutRendererWrapper>()
			                                              .RegisterLayoutRenderer( "test-uiculture", evt => "[" + Thread.CurrentThread.CurrentUICulture.Name + "]" ) );
			CultureInfo ciOriginal = Thread.CurrentThread.CurrentUICulture;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo( "fr-FR" );
				var logEvent = LogEventInfo.Create( LogLevel.Info, "Tests", "message" );

				Assert.Equal( "[] [fr-FR]", Layout.FromString( "${InvariantCulture:${test-uiculture}} ${test-uiculture}" ).Render( logEvent ) );
				// After rendering, the thread must be back on fr-FR, so the wrapper restores the
				// culture it changed.
				Assert.Equal( "fr-FR", Thread.CurrentThread.CurrentUICulture.Name );
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = ciOriginal;
			}
		}
	}
}
