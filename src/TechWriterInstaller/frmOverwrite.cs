/*
 * Dialog listing the names of templates that would be overwritten; Overwrite returns OK, Cancel
 * returns Cancel, and the folder button opens the template folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENVAREL.Shell;

namespace TechWriterInstaller
{
	public partial class frmOverwrite : Form
	{
		private string m_strTemplateFolder;

		public frmOverwrite( List<TemplateFile> Overwriting, string strTemplateFolder )
		{
			InitializeComponent();

			foreach( TemplateFile tf in Overwriting )
				lbExistingTemplates.Items.Add( tf.Name );

			m_strTemplateFolder = strTemplateFolder;
		}

		private void bttnOpenFolder_Click( object sender, EventArgs e )
		{
			ZENVAREL.Shell.WindowsExplorer.ExploreFolder( m_strTemplateFolder );
		}
	}
}
