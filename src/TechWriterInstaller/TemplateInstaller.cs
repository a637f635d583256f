using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TechWriterInstaller
{
	/// <summary>
	/// Provides all the behavior needed to install a full template distribution.
	/// </summary>
	class TemplateInstaller
	{
		private readonly string m_strTemplateInstallFolder;
		private readonly OfficeVersion m_OfficeVersion;
		private readonly TemplatePackage m_Templates;

		/// <summary>
		/// Creates a new TemplateInstaller object to install a set of templates.
		/// </summary>
		/// <param name="Templates">All the templates tp install.</param>
		/// <param name="strDestination">The packaged template files package.</param>
		/// <param name="Version">The Office version to use.</param>
		public TemplateInstaller( TemplatePackage Templates, string strDestination, OfficeVersion Version )
		{
            m_Templates = Templates ?? throw new ArgumentNullException( "Templates" );
            m_strTemplateInstallFolder = strDestination;
            m_OfficeVersion = Version ?? throw new ArgumentNullException( "Version" );
		}

		public bool SetupPersonalTemplateFolders { get; set; }

		/// <summary>
		/// Locates all template files that exist in the destination folder.
		/// </summary>
		/// <param name="strDestination">The destination folder to search.</param>
		/// <returns>A sequence of existing template files.</returns>
		public IEnumerable<TemplateFile> FindConflicts( string strDestination )
		{
			// Lazy: file existence is checked only when the sequence is enumerated. The package
			// keeps the ribbon apart from Templates, so it is checked on its own.
			if( ( m_Templates.Ribbon != null ) && m_Templates.Ribbon.Install && m_Templates.Ribbon.Exists( strDestination ) )
				yield return m_Templates.Ribbon;

			foreach( TemplateFile tf in m_Templates.Templates.Where( x => x.Install && x.Exists( strDestination ) ) )
				yield return tf;
		}

		/// <summary>
		/// Installs all the templates.
		/// </summary>
		/// <returns>True if the installation completed successfully.</returns>
		public bool Install()
		{
			// Created first, because FileStream does not create missing folders.
			EnsurePathExists( m_strTemplateInstallFolder );

			if( ( m_Templates.Ribbon != null ) && m_Templates.Ribbon.Install )
				m_Templates.Ribbon.InstallTemplate( m_strTemplateInstallFolder, m_OfficeVersion );

			foreach( TemplateFile tf in m_Templates.Templates.Where( x => x.Install ) )
				tf.InstallTemplate( m_strTemplateInstallFolder, m_OfficeVersion );

			// Added on every Install, even when no template was selected.
			m_OfficeVersion.AddTrustedLocation( "TechWriter Templates", m_strTemplateInstallFolder );

			if( SetupPersonalTemplateFolders )
				m_OfficeVersion.SetupPersonalTemplateFolderPath();

			// Always true. Failures surface as exceptions from the steps above.
			return true;
		}

		private void EnsurePathExists( string strDestination )
		{
			Directory.CreateDirectory( strDestination );
		}
	}
}
