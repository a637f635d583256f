/*
 * Welcome dialog requiring a license before installation: importing closes it with OK once the
 * prompt succeeds and the license is obtained, while Exit returns Cancel. The purchase button and
 * website link open pages taken from the registered IWebDestinations service.
 */
using System;
using System.Windows.Forms;
using ZENVAREL.Persistence;
using ZENVAREL.Services;
using ZENVAREL.Shell;
using ZENVAREL.Localization.License;
using WebBrowser = ZENVAREL.Shell.WebBrowser;

namespace TechWriterInstaller
{
	public partial class frmWelcome : Form
	{
		public frmWelcome()
		{
			InitializeComponent();
		}

		private void bttnPurchase_Click( object sender, EventArgs e )
		{
			AppServices.Require<IWebDestinations>( delegate( IWebDestinations wd )
			                                         {
			                                         	 WebBrowser.ShowUrl( wd.BuyNowPage );
			                                         } );
		}

		private void bttnImport_Click( object sender, EventArgs e )
		{
			// If either step returns false, the dialog stays open so the user can retry or exit.
			if( RegistrationManager.PromptForLicense( this ) )
			{
				if( RegistrationManager.GetLicense() )
				{
					this.DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		private void llVisitWebsite_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			AppServices.Require<IWebDestinations>( delegate( IWebDestinations wd )
			                                         {
			                                         	 WebBrowser.ShowUrl( wd.HomePage );
			                                         } );
		}
	}
}
