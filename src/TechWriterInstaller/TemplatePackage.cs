/*
 * Reads a zip template package entirely in its constructor, because the archive is disposed before
 * the constructor returns. It loads TemplateManifest.xml, builds a TemplateFile for each
 * templates/template node, and caches each template's bytes from the zip entry named by that
 * template's name. A template whose id is "Ribbon" is kept apart as Ribbon; the rest stay in
 * manifest order in Templates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace TechWriterInstaller
{
	class TemplatePackage
	{
		private const string ManifestFilename = "TemplateManifest.xml";
		private const string RibbonTemplateId = "Ribbon";

		private TemplateFile m_Ribbon;
		private readonly List<TemplateFile> m_Templates = new List<TemplateFile>();

		public TemplatePackage( Stream Source )
		{
			using( ZipArchive zaTemplatePackage = new ZipArchive( Source, ZipArchiveMode.Read ) )
			{
				XmlDocument xmlManifest = new XmlDocument();
				xmlManifest.PreserveWhitespace = true;

				ZipArchiveEntry zaeManifest = zaTemplatePackage.GetEntry( ManifestFilename );
				// Without a manifest the package has no templates and Ribbon stays null.
				if( zaeManifest != null )
				{
					using( Stream sManifest = zaeManifest.Open() )
					{
						xmlManifest.Load( sManifest );

						ExtractTemplates( xmlManifest.DocumentElement.SelectNodes( "templates/template" ), zaTemplatePackage );
					}
				}
			}
		}

		public TemplateFile Ribbon
		{
			get { return m_Ribbon; }
		}

		public IEnumerable<TemplateFile> Templates
		{
			get { return m_Templates; }
		}

		private void ExtractTemplates( XmlNodeList xnlTemplates, ZipArchive zaTemplatePackage )
		{
			foreach( XmlNode xnTemplate in xnlTemplates )
			{
				var tfTemplate = LoadTemplate( xnTemplate, zaTemplatePackage );
				// The id match is ordinal and case-sensitive; if several nodes use "Ribbon", the
				// last one wins.
				if( string.Equals( tfTemplate?.Id, RibbonTemplateId ) )
					m_Ribbon = tfTemplate;
				else if( tfTemplate != null )
					m_Templates.Add( tfTemplate );
			}
		}

		private TemplateFile LoadTemplate( XmlNode xnTemplate, ZipArchive zaTemplatePackage )
		{
			TemplateFile tfLoading = new TemplateFile( xnTemplate );

			// A template whose entry is missing from the zip is skipped, but a malformed manifest
			// node still throws from the TemplateFile constructor.
			ZipArchiveEntry zaeEntry = zaTemplatePackage.GetEntry( tfLoading.Name );
			if( zaeEntry == null )
				return null;

			using( Stream sTemplate = zaeEntry.Open() )
			{
				tfLoading.CacheTemplate( sTemplate );
			}

			return tfLoading;
		}
	}
}
