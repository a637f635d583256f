/*
 * Serves help content from XML documents added at runtime. Items are looked up by context and id,
 * and the first match in insertion order wins. Content text can hold {{...}} placeholders, which
 * are filled from named templates or from properties of a caller-supplied object. Templates are
 * looked for in the XML documents first and only then among those registered with AddTemplate.
 * Expansion repeats until a pass substitutes nothing, and a depth cap turns a self-referencing
 * template into an error string. ShowHelp resolves an item's url and throws DocProviderException
 * when none can be found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZENVAREL.Documentation
{
	/// <summary>
	/// Id and label are required; a null group becomes empty.
	/// </summary>
	public class DocItem
	{
		public string Id { get; }
		public string Label { get; }
		public string Group { get; }

		public DocItem( string strId, string strLabel, string strGroup )
		{
			if ( string.IsNullOrEmpty( strId ) ) throw new ArgumentNullException( nameof( strId ) );
			if ( string.IsNullOrEmpty( strLabel ) ) throw new ArgumentNullException( nameof( strLabel ) );

			Id = strId;
			Label = strLabel;
			Group = strGroup ?? string.Empty;
		}
	}

	public class DocProvider : IDocProvider
	{
		/// <summary>
		/// Number of extra expansion passes allowed; a template a whose text is {{a}} substitutes
		/// on every pass and reaches this depth.
		/// </summary>
		const int c_MaxDepth = 10;

		readonly List<XmlDocument> m_DocSet = new List<XmlDocument>();
		readonly Dictionary<string, string> m_Templates = new Dictionary<string, string>();
		/// <summary>
		/// The lazy match keeps {{a}} x {{b}} as two matches, a and b; without Singleline a
		/// placeholder cannot span a newline.
		/// </summary>
		readonly Regex m_reParameters = new Regex( @"\{\{(.*?)\}\}", RegexOptions.None );

		public void AddDocumentationContent( string strXmlContent )
		{
			var xdDoc = new XmlDocument();
			// Malformed XML throws from LoadXml and nothing is added.
			xdDoc.LoadXml( strXmlContent );
			AddDocumentationContent( xdDoc );
		}

		public void AddDocumentationContent( XmlDocument xdNew )
		{
			if ( xdNew == null ) throw new ArgumentNullException( nameof( xdNew ) );
			m_DocSet.Add( xdNew );
		}

		public void AddTemplate( string strId, string strValue )
		{
			if ( string.IsNullOrEmpty( strId ) ) throw new ArgumentNullException( nameof( strId ) );
			// A repeated id overwrites the earlier value.
			m_Templates[strId] = strValue;
		}

		public XmlNode GetNode( string strContext, string strId )
		{
			foreach ( var xdContent in m_DocSet )
			{
				// The // search finds the item anywhere below any doc element; the first document
				// that has it wins.
				var xnItem = xdContent.SelectSingleNode( $@"//doc/items[@context='{strContext}']/item[@id='{strId}']" );
				if ( xnItem != null ) return xnItem;
			}

			return null;
		}

		public string GetContent( string strContext, string strId, object oItem )
		{
			var xnItem = GetNode( strContext, strId );
			if ( xnItem == null ) return string.Empty;

			// The first child element named content is used; a missing one gives empty text.
			string strContent = xnItem[@"content"]?.InnerText;
			// Trimming happens after expansion, so whitespace produced by templates at either end
			// is removed too.
			return ReplaceParameters( strContent ?? string.Empty, oItem ).Trim();
		}

		public Uri GetUri( string strContext, string strId )
		{
			var xnItem = GetNode( strContext, strId );
			if ( xnItem == null ) return null;

			string strUri = xnItem[@"url"]?.InnerText;
			if ( strUri == null ) return null;

			// A null item sends property placeholders to their default or the text null; relative
			// URIs are accepted, and unparsable text gives null.
			if ( Uri.TryCreate( ReplaceParameters( strUri, null ).Trim(), UriKind.RelativeOrAbsolute, out var uri ) )
				return uri;

			return null;
		}

		/// <summary>
		/// Returns an array containing all documentation metadata values of a given filter.
		/// </summary>
		/// <param name="strFilter">Filter whose values to show.</param>
		/// <remarks>
		/// Filters allow better metadata specificity for documents.
		/// </remarks>
		public IReadOnlyCollection<string> GetFilterValues( string strFilter )
		{
			var hsValues = new HashSet<string>();
			foreach ( var xdContent in m_DocSet )
			{
				// Unlike GetNode, this path is relative to the root element; values from all
				// documents are merged without duplicates, in HashSet order, which is not
				// guaranteed.
				foreach ( XmlNode xnFilter in xdContent.DocumentElement.SelectNodes( $@"filters/filter[@type='{strFilter}']/text()" ) )
				{
					if ( !hsValues.Contains( xnFilter.Value ) ) hsValues.Add( xnFilter.Value );
				}
			}

			return hsValues.ToArray();
		}

		/// <summary>
		/// Enumerates all items exposed by the documentation content for a given context.
		/// </summary>
		/// <param name="strContext">Context whose items to enumerate.</param>
		public IEnumerable<DocItem> GetItems( string strContext )
		{
			foreach ( var xdContent in m_DocSet )
			{
				// Enumeration is deferred, so documents are read only when the caller iterates.
				foreach ( XmlNode xnItem in xdContent.DocumentElement.SelectNodes( $@"items[@context='{strContext}']/item" ) )
				{
					var strId = xnItem.Attributes["id"]?.Value;
					var strLabel = xnItem.Attributes["label"]?.Value;
					var strGroup = xnItem.Attributes["group"]?.Value;
					// Items lacking id or label are skipped, since DocItem would throw for them.
					if ( string.IsNullOrEmpty( strId ) || string.IsNullOrEmpty( strLabel ) ) continue;

					// Yield
					yield return new DocItem( strId, strLabel, strGroup );
				}
			}
		}

		private string ReplaceParameters( string strContent, object oItem, int nDepth = 0 )
		{
			bool bAnyReplacements = false;
			var strResult = m_reParameters.Replace( strContent, mParameter =>
			{
				var strParam = mParameter.Groups[1].ToString();
				// Colon and bar both separate parts, so {{property|Title|untitled}} equals
				// {{property:Title:untitled}}; any parts beyond the third are ignored.
				var astrParts = strParam.Split( new[] { ':', '|' } ); // Include shortcut '|'

				// A single part is a template name with no default.
				if ( astrParts.Length == 1 )
				{
					bAnyReplacements = true;
					return GetTemplate( astrParts[0], null );
				}

				if ( string.Equals( astrParts[0], "template", StringComparison.OrdinalIgnoreCase ) )
				{
					bAnyReplacements = true;
					return GetTemplate( astrParts[1], astrParts.Length >= 3 ? astrParts[2] : null );
				}

				if ( string.Equals( astrParts[0], "property", StringComparison.OrdinalIgnoreCase ) )
				{
					bAnyReplacements = true;
					return GetPropertyValue( oItem, astrParts[1], astrParts.Length >= 3 ? astrParts[2] : null );
				}

				// Unknown prefixes lose their braces, so {{foo:bar}} becomes foo:bar, and they do
				// not trigger another pass.
				return strParam;
			} );

			if ( bAnyReplacements )
			{
				// The error text replaces the whole result, not just the offending placeholder.
				if ( nDepth == c_MaxDepth )
					return $@"Error: possible circulare template reference in '{strContent}'";

				// A template holding placeholders is expanded on the next pass: {{greet}} with
				// greet as Hi {{property:Title}} becomes Hi {{property:Title}}, then Hi plus the
				// title, and a third pass finding nothing returns it.
				strResult = ReplaceParameters( strResult, oItem, nDepth + 1 );
			}

			return strResult;
		}

		private string GetPropertyValue( object oItem, string strPropertyName, string strDefault )
		{
			if ( oItem != null )
			{
				// Only a public property with that exact case-sensitive name is found; a null
				// value falls through to the default.
				PropertyInfo pi = oItem.GetType().GetProperty( strPropertyName );
				if ( pi != null )
				{
					var oValue = pi.GetValue( oItem );
					if ( oValue != null ) return oValue.ToString();
				}
				else if ( string.Equals( strPropertyName, "Name", StringComparison.OrdinalIgnoreCase ) )
				{
					// Special case: use Component name if available
					if ( oItem is Component c && c.Site != null && !string.IsNullOrEmpty( c.Site.Name ) )
						return c.Site.Name;
				}
			}

			// Without a default, missing values render as the literal text null.
			return strDefault ?? "null";
		}

		/// <summary>
		/// Retrieves a named template's content.
		/// </summary>
		/// <param name="strName">Name of the template whose content to retrieve.</param>
		/// <param name="strDefault">Custom default content to show in case the template wasn't found.</param>
		private string GetTemplate( string strName, string strDefault )
		{
			return GetRawTemplate( strName, strDefault );
		}

		/// <summary>
		/// Retrieves a named template's raw content.
		/// </summary>
		/// <param name="strName">Name of the template whose content to retrieve.</param>
		/// <param name="strDefault">Custom default content to show in case the template wasn't found.</param>
		private string GetRawTemplate( string strName, string strDefault )
		{
			foreach ( var xdContent in m_DocSet )
			{
				// Only the template's first text node is returned.
				var xnTemplate = xdContent.SelectSingleNode( $@"//doc/templates/template[@id='{strName}']/text()" );
				if ( xnTemplate != null ) return xnTemplate.Value;
			}

			// Registered templates are consulted only when no XML document defines the name.
			if ( m_Templates.TryGetValue( strName, out var strText ) ) return strText;

			if ( strDefault != null ) return strDefault;

			// This error text is inserted into the content in place of the placeholder.
			return $@"Error: no template named {strName}";
		}

		public void ShowHelp( string strContext, string strId, string strAnalyticsId )
		{
			var uri = GetUri( strContext, strId );
			// Thrown both when the item is missing and when its url is absent or unparsable.
			if ( uri == null ) throw new DocProviderException( strContext, strId );

			ZENVAREL.Shell.WebBrowser.ShowUrl( uri, strAnalyticsId );
		}
	}
}
