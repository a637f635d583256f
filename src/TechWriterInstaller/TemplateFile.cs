/*
 * Represents one template described by a manifest XML node: the constructor reads its id, name and
 * version, CacheTemplate holds the template bytes in memory, and InstallTemplate writes those
 * bytes into a destination folder. InstallTemplate does nothing until CacheTemplate has been
 * called. When AutoLoad is set, installing also creates or updates a shortcut to the template in
 * the Word startup folder of the given OfficeVersion. Every path built from the template name goes
 * through CombineWithinFolder, so a name cannot resolve outside the folder it is joined to.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace TechWriterInstaller
{
	public class TemplateFile
	{
		private readonly string m_strId;
		private readonly string m_strName;
		private readonly string m_strVersion;

		private MemoryStream m_msTemplate;

		/// <summary>
		/// Throws ArgumentOutOfRangeException when the "id" attribute or the name or version text
		/// is absent; an empty element such as &lt;name/&gt; has no text node, so it throws too.
		/// </summary>
		public TemplateFile( XmlNode xnTemplateFile )
		{
			XmlAttribute xaId = xnTemplateFile.Attributes["id"] ?? throw new ArgumentOutOfRangeException("ID missing");
			m_strId = xaId.Value;

			XmlNode xtName = xnTemplateFile.SelectSingleNode("name/text()") ?? throw new ArgumentOutOfRangeException("Template name missing");
			m_strName = xtName.Value;

			XmlNode xtVersion = xnTemplateFile.SelectSingleNode("version/text()") ?? throw new ArgumentOutOfRangeException("Version missing");
			m_strVersion = xtVersion.Value;
		}

		public string Id
		{
			get { return m_strId; }
		}

		public string Name
		{
			get { return m_strName; }
		}

		public string Version
		{
			get { return m_strVersion; }
		}

		public bool Install { get; set; }

		public bool AutoLoad { get; set; }

		/// <summary>
		/// Gets a version text representation of the packaged template file.
		/// </summary>
		/// <returns>The name of the template file.</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Installs the template to the specified destination folder and optionally
		/// adds an entry in the startup folder.
		/// </summary>
		/// <param name="strDestinationFolder">The folder to copy the template to.</param>
		public void InstallTemplate( string strDestinationFolder, OfficeVersion Version )
		{
			// With no cached content, neither a file nor a startup link is written.
			if( m_msTemplate != null )
			{
				using( FileStream fsDestination = new FileStream( CombineWithinFolder( strDestinationFolder, m_strName ), FileMode.Create ) )
				{
					// CacheTemplate leaves the stream positioned at its end, so without rewinding
					// CopyTo would write an empty file, and a second install would as well.
					m_msTemplate.Seek( 0, SeekOrigin.Begin );
					m_msTemplate.CopyTo( fsDestination );
				}
				if( AutoLoad )
					AddToStartupFolder( strDestinationFolder, Version );
			}
		}

		public void AddToStartupFolder( string strDestinationFolder, OfficeVersion Version )
		{
			var strStartupFolder = Version.GetStartupPath();
			var templatePath = CombineWithinFolder(strDestinationFolder, m_strName);
			// The shortcut takes the template's name with a .lnk extension, e.g. "Report.dotx"
			// becomes "Report.lnk".
			var linkPath = CombineWithinFolder(strStartupFolder, Path.ChangeExtension(m_strName, "lnk"));
			Directory.CreateDirectory( strStartupFolder );
			// An existing shortcut is loaded and retargeted rather than replaced by a new one.
			var link = File.Exists(linkPath) ? new IXTEREN.Shell.ShellLink(linkPath) : new IXTEREN.Shell.ShellLink();
			link.Path = templatePath;
			link.Save(linkPath);
		}

		public bool Exists( string strDestinationFolder )
		{
			return File.Exists( CombineWithinFolder( strDestinationFolder, m_strName ) );
		}

		/// <summary>
		/// Example: folder "C:\T" with name "..\x.dotx" resolves to "C:\x.dotx", which lacks the
		/// prefix "C:\T\", so it throws. The trailing separator keeps "C:\T2\a" from matching
		/// "C:\T". A null or empty folder resolves against the current directory.
		/// </summary>
		private static string CombineWithinFolder( string strFolder, string strFileName )
		{
			string strPath = Path.Combine( strFolder ?? string.Empty, strFileName );
			string strBase = Path.GetFullPath( string.IsNullOrEmpty( strFolder ) ? "." : strFolder );
			string strPrefix = strBase.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? strBase : strBase + Path.DirectorySeparatorChar;
			if( !Path.GetFullPath( strPath ).StartsWith( strPrefix, StringComparison.OrdinalIgnoreCase ) )
				throw new InvalidDataException( "Template name does not refer to a file inside the folder: " + strFileName );
			return strPath;
		}

		public void CacheTemplate( Stream sTemplate )
		{
			// Any earlier cache is disposed before being replaced; copying starts at the source
			// stream's current position.
			if( m_msTemplate != null )
			{
				m_msTemplate.Dispose();
				m_msTemplate = null;
			}

			m_msTemplate = new MemoryStream();
			sTemplate.CopyTo( m_msTemplate );
		}
	}
}
