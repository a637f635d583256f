/*
 * Runs the installer's main window: the load handler demands a licence or an accepted welcome
 * dialog, reads the template package beside the executable, fills the template and Office version
 * lists with the newest version selected, and starts a background update check. The selected
 * version and destination buttons decide the folder shown in lblPath. Install copies the check
 * states onto the package's templates and ribbon, asks before overwriting conflicts, then runs
 * TemplateInstaller on m_Package, which only the load handler sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ZENVAREL.Localization.License;
using ZENVAREL.Services;
using WebBrowser = ZENVAREL.Shell.WebBrowser;

namespace TechWriterInstaller
{
	public partial class frmMain : Form
	{
		private const string PackageFilename = "Templates.zip";

		private TemplatePackage m_Package;
		private string m_strUpdateUrl;

		public frmMain()
		{
			InitializeComponent();
		}

		private OfficeVersion SelectedVersion
		{
			get { return cbOfficeVersion.SelectedItem as OfficeVersion; }
		}

		private string DestinationFolder
		{
			get
			{
				if( SelectedVersion == null )
					return null;
				// Null when no version is selected; otherwise the workgroup path if that button is
				// checked, else the personal path.
				return rbWorkgroup.Checked ? SelectedVersion.GetWorkgroupTemplateFolderPath() : SelectedVersion.GetPersonalTemplateFolderPath();
			}
		}

		private void frmMain_Load( object sender, EventArgs e )
		{
			// Nothing is offered without a licence
			if( !RegistrationManager.GetLicense() )
			{
				using( frmWelcome frm = new frmWelcome() )
				{
					if( frm.ShowDialog( this ) != DialogResult.OK )
					{
						Close();
						return;
					}
				}
			}

			// Only the listed exception types are reported, and they close the form; any other
			// type propagates out of the load handler.
			try
			{
				// The stream is disposed once the TemplatePackage constructor returns, so whatever
				// it needs must be read there.
				using( FileStream fsPackage = File.OpenRead( Path.Combine( Application.StartupPath, PackageFilename ) ) )
					m_Package = new TemplatePackage( fsPackage );
			}
			catch( Exception ex ) when( ( ex is IOException ) || ( ex is UnauthorizedAccessException ) || ( ex is InvalidDataException ) ||
			                            ( ex is XmlException ) || ( ex is ArgumentOutOfRangeException ) )
			{
				MessageBox.Show( this, "The template package " + PackageFilename + " could not be read: " + ex.Message, Text,
				                 MessageBoxButtons.OK, MessageBoxIcon.Error );
				Close();
				return;
			}

			foreach( TemplateFile tf in m_Package.Templates )
				lbTemplates.Items.Add( tf, true );

			// Both ribbon options are hidden when the package has no ribbon.
			chkRibbon.Visible = chkAutoLoad.Visible = ( m_Package.Ribbon != null );

			// Sorted ascending by Version, so the last index is the newest: versions 12, 14, 16
			// select index 2, which is 16.
			cbOfficeVersion.Items.AddRange( OfficeVersion.DiscoverOfficeVersions().OrderBy( x => x.Version ).ToArray() );
			if( cbOfficeVersion.Items.Count > 0 )
				cbOfficeVersion.SelectedIndex = cbOfficeVersion.Items.Count - 1;
			else
			{
				// Install stays disabled when no Office version is found, because SelectedVersion
				// and DestinationFolder would be null.
				bttnInstall.Enabled = false;
				MessageBox.Show( this, "Microsoft Office 2007 or later is needed to install the TechWriter templates.", Text,
				                 MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

			UpdateChecker ucInstaller = new UpdateChecker( AppServices.Id, Assembly.GetExecutingAssembly().GetName().Version );
			ucInstaller.UpdateCheckComplete += UpdateChecker_UpdateCheckComplete;
			ucInstaller.BeginUpdateCheck();
		}

		private void cbOfficeVersion_SelectedIndexChanged( object sender, EventArgs e )
		{
			// The workgroup folder is offered only when Office has one
			rbWorkgroup.Enabled = !string.IsNullOrEmpty( SelectedVersion?.GetWorkgroupTemplateFolderPath() );
			// Forcing the personal folder keeps DestinationFolder off a missing workgroup path.
			if( !rbWorkgroup.Enabled )
				rbPersonal.Checked = true;
			lblPath.Text = DestinationFolder;
		}

		private void rbDestination_CheckedChanged( object sender, EventArgs e )
		{
			lblPath.Text = DestinationFolder;
		}

		private void chkRibbon_CheckedChanged( object sender, EventArgs e )
		{
			chkAutoLoad.Enabled = chkRibbon.Checked;
		}

		private void bttnInstall_Click( object sender, EventArgs e )
		{
			string strDestination = DestinationFolder;

			// Item index i matches the check state index i, so each template's Install flag
			// follows its checkbox.
			for( int i = 0; i < lbTemplates.Items.Count; i++ )
				( (TemplateFile)lbTemplates.Items[i] ).Install = lbTemplates.GetItemChecked( i );

			if( m_Package.Ribbon != null )
			{
				m_Package.Ribbon.Install = chkRibbon.Checked;
				// AutoLoad needs the ribbon too; a disabled but still checked chkAutoLoad counts
				// for nothing.
				m_Package.Ribbon.AutoLoad = chkRibbon.Checked && chkAutoLoad.Checked;
			}

			TemplateInstaller tiInstaller = new TemplateInstaller( m_Package, strDestination, SelectedVersion )
			{
				SetupPersonalTemplateFolders = chkPersonalFolder.Checked
			};

			List<TemplateFile> lstConflicts = tiInstaller.FindConflicts( strDestination ).ToList();
			if( lstConflicts.Count > 0 )
			{
				using( frmOverwrite frm = new frmOverwrite( lstConflicts, strDestination ) )
				{
					// Cancelling here returns before any file is installed.
					if( frm.ShowDialog( this ) != DialogResult.OK )
						return;
				}
			}

			if( tiInstaller.Install() )
				MessageBox.Show( this, "The TechWriter templates were installed in " + strDestination + ".", Text,
				                 MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		private void bttnClose_Click( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// BeginInvoke runs the update on the UI thread; the handle and disposal checks skip it
		/// when the form has no window yet or is already closed.
		/// </summary>
		private void UpdateChecker_UpdateCheckComplete( object sender, UpdateCheckResult e )
		{
			// Raised on the checker's thread
			if( e.UpdateAvailable && IsHandleCreated && !IsDisposed )
				BeginInvoke( (Action)( () =>
				                       {
				                       	m_strUpdateUrl = e.UpdateUrl;
				                       	llUpdate.Visible = true;
				                       } ) );
		}

		private void llUpdate_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			// The link starts hidden and is shown only after m_strUpdateUrl is set, so this URL is
			// set whenever the link can be clicked.
			WebBrowser.ShowUrl( new Uri( m_strUpdateUrl ) );
		}
	}
}
