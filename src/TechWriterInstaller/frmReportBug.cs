/*
 * Sends a report of an error: the Send button copies the e-mail address and comments into the
 * shared details and passes them to the reporter, then thanks the user and closes the dialog with
 * OK.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Ferret.Services.ErrorReporting;
using ZENVAREL.ErrorHandling;

namespace TechWriterInstaller
{
	public partial class frmReportBug : Form
	{
		private readonly FerretBugReporter m_Reporter;
		private readonly ErrorReportDetails m_Details;

		public frmReportBug( FerretBugReporter Reporter, ErrorReportDetails Details )
		{
			InitializeComponent();

			m_Reporter = Reporter;
			m_Details = Details;
			txtError.Text = Details.Error?.Message;
		}

		private void bttnSend_Click( object sender, EventArgs e )
		{
			m_Details.EmailAddress = txtEmail.Text;
			m_Details.Comments = txtComments.Text;

			ErrorReportResponse2 Response;
			try
			{
				Response = m_Reporter.Send( m_Details );
			}
			catch( WebException ex )
			{
				MessageBox.Show( this, "The report could not be sent: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// Returning before DialogResult is set keeps the dialog open for another try.
				return;
			}

			string strThanks = "Thank you, your report was sent.";
			if( Version.TryParse( Response.LatestVersion, out Version verLatest ) &&
			    Version.TryParse( Application.ProductVersion, out Version verRunning ) && ( verLatest > verRunning ) )
				strThanks += " Version " + verLatest + " of the installer is available.";

			MessageBox.Show( this, strThanks, Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
			DialogResult = DialogResult.OK;
		}
	}
}
