namespace TechWriterInstaller
{
	partial class frmMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblOffice = new System.Windows.Forms.Label();
            this.cbOfficeVersion = new System.Windows.Forms.ComboBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.rbPersonal = new System.Windows.Forms.RadioButton();
            this.rbWorkgroup = new System.Windows.Forms.RadioButton();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblTemplates = new System.Windows.Forms.Label();
            this.lbTemplates = new System.Windows.Forms.CheckedListBox();
            this.chkRibbon = new System.Windows.Forms.CheckBox();
            this.chkAutoLoad = new System.Windows.Forms.CheckBox();
            this.chkPersonalFolder = new System.Windows.Forms.CheckBox();
            this.llUpdate = new System.Windows.Forms.LinkLabel();
            this.bttnInstall = new System.Windows.Forms.Button();
            this.bttnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOffice
            // 
            this.lblOffice.AutoSize = true;
            this.lblOffice.Location = new System.Drawing.Point(12, 15);
            this.lblOffice.Name = "lblOffice";
            this.lblOffice.Size = new System.Drawing.Size(78, 13);
            this.lblOffice.TabIndex = 0;
            this.lblOffice.Text = "Office version:";
            // 
            // cbOfficeVersion
            // 
            this.cbOfficeVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOfficeVersion.FormattingEnabled = true;
            this.cbOfficeVersion.Location = new System.Drawing.Point(120, 12);
            this.cbOfficeVersion.Name = "cbOfficeVersion";
            this.cbOfficeVersion.Size = new System.Drawing.Size(200, 21);
            this.cbOfficeVersion.TabIndex = 1;
            this.cbOfficeVersion.SelectedIndexChanged += new System.EventHandler(this.cbOfficeVersion_SelectedIndexChanged);
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(12, 48);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(56, 13);
            this.lblDestination.TabIndex = 2;
            this.lblDestination.Text = "Install to:";
            // 
            // rbPersonal
            // 
            this.rbPersonal.AutoSize = true;
            this.rbPersonal.Checked = true;
            this.rbPersonal.Location = new System.Drawing.Point(120, 46);
            this.rbPersonal.Name = "rbPersonal";
            this.rbPersonal.Size = new System.Drawing.Size(150, 17);
            this.rbPersonal.TabIndex = 3;
            this.rbPersonal.TabStop = true;
            this.rbPersonal.Text = "Personal templates folder";
            this.rbPersonal.UseVisualStyleBackColor = true;
            this.rbPersonal.CheckedChanged += new System.EventHandler(this.rbDestination_CheckedChanged);
            // 
            // rbWorkgroup
            // 
            this.rbWorkgroup.AutoSize = true;
            this.rbWorkgroup.Location = new System.Drawing.Point(120, 69);
            this.rbWorkgroup.Name = "rbWorkgroup";
            this.rbWorkgroup.Size = new System.Drawing.Size(156, 17);
            this.rbWorkgroup.TabIndex = 4;
            this.rbWorkgroup.Text = "Workgroup templates folder";
            this.rbWorkgroup.UseVisualStyleBackColor = true;
            this.rbWorkgroup.CheckedChanged += new System.EventHandler(this.rbDestination_CheckedChanged);
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(120, 92);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(328, 13);
            this.lblPath.TabIndex = 5;
            // 
            // lblTemplates
            // 
            this.lblTemplates.AutoSize = true;
            this.lblTemplates.Location = new System.Drawing.Point(12, 118);
            this.lblTemplates.Name = "lblTemplates";
            this.lblTemplates.Size = new System.Drawing.Size(59, 13);
            this.lblTemplates.TabIndex = 6;
            this.lblTemplates.Text = "Templates:";
            // 
            // lbTemplates
            // 
            this.lbTemplates.CheckOnClick = true;
            this.lbTemplates.FormattingEnabled = true;
            this.lbTemplates.IntegralHeight = false;
            this.lbTemplates.Location = new System.Drawing.Point(120, 118);
            this.lbTemplates.Name = "lbTemplates";
            this.lbTemplates.Size = new System.Drawing.Size(328, 100);
            this.lbTemplates.TabIndex = 7;
            // 
            // chkRibbon
            // 
            this.chkRibbon.AutoSize = true;
            this.chkRibbon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRibbon.Checked = true;
            this.chkRibbon.Location = new System.Drawing.Point(120, 226);
            this.chkRibbon.Name = "chkRibbon";
            this.chkRibbon.Size = new System.Drawing.Size(168, 17);
            this.chkRibbon.TabIndex = 8;
            this.chkRibbon.Text = "Install the TechWriter ribbon";
            this.chkRibbon.UseVisualStyleBackColor = true;
            this.chkRibbon.CheckedChanged += new System.EventHandler(this.chkRibbon_CheckedChanged);
            // 
            // chkAutoLoad
            // 
            this.chkAutoLoad.AutoSize = true;
            this.chkAutoLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoLoad.Checked = true;
            this.chkAutoLoad.Location = new System.Drawing.Point(138, 249);
            this.chkAutoLoad.Name = "chkAutoLoad";
            this.chkAutoLoad.Size = new System.Drawing.Size(189, 17);
            this.chkAutoLoad.TabIndex = 9;
            this.chkAutoLoad.Text = "Load the ribbon when Word starts";
            this.chkAutoLoad.UseVisualStyleBackColor = true;
            // 
            // chkPersonalFolder
            // 
            this.chkPersonalFolder.AutoSize = true;
            this.chkPersonalFolder.Location = new System.Drawing.Point(120, 272);
            this.chkPersonalFolder.Name = "chkPersonalFolder";
            this.chkPersonalFolder.Size = new System.Drawing.Size(235, 17);
            this.chkPersonalFolder.TabIndex = 10;
            this.chkPersonalFolder.Text = "Make this Word's personal templates folder";
            this.chkPersonalFolder.UseVisualStyleBackColor = true;
            // 
            // llUpdate
            // 
            this.llUpdate.AutoSize = true;
            this.llUpdate.Location = new System.Drawing.Point(12, 335);
            this.llUpdate.Name = "llUpdate";
            this.llUpdate.Size = new System.Drawing.Size(226, 13);
            this.llUpdate.TabIndex = 11;
            this.llUpdate.TabStop = true;
            this.llUpdate.Text = "A newer version of the installer is available";
            this.llUpdate.Visible = false;
            this.llUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUpdate_LinkClicked);
            // 
            // bttnInstall
            // 
            this.bttnInstall.Location = new System.Drawing.Point(292, 330);
            this.bttnInstall.Name = "bttnInstall";
            this.bttnInstall.Size = new System.Drawing.Size(75, 23);
            this.bttnInstall.TabIndex = 12;
            this.bttnInstall.Text = "Install";
            this.bttnInstall.UseVisualStyleBackColor = true;
            this.bttnInstall.Click += new System.EventHandler(this.bttnInstall_Click);
            // 
            // bttnClose
            // 
            this.bttnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnClose.Location = new System.Drawing.Point(373, 330);
            this.bttnClose.Name = "bttnClose";
            this.bttnClose.Size = new System.Drawing.Size(75, 23);
            this.bttnClose.TabIndex = 13;
            this.bttnClose.Text = "Close";
            this.bttnClose.UseVisualStyleBackColor = true;
            this.bttnClose.Click += new System.EventHandler(this.bttnClose_Click);
            // 
            // frmMain
            // 
            this.AcceptButton = this.bttnInstall;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bttnClose;
            this.ClientSize = new System.Drawing.Size(460, 365);
            this.Controls.Add(this.bttnClose);
            this.Controls.Add(this.bttnInstall);
            this.Controls.Add(this.llUpdate);
            this.Controls.Add(this.chkPersonalFolder);
            this.Controls.Add(this.chkAutoLoad);
            this.Controls.Add(this.chkRibbon);
            this.Controls.Add(this.lbTemplates);
            this.Controls.Add(this.lblTemplates);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.rbWorkgroup);
            this.Controls.Add(this.rbPersonal);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.cbOfficeVersion);
            this.Controls.Add(this.lblOffice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechWriter Template Installer";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblOffice;
		private System.Windows.Forms.ComboBox cbOfficeVersion;
		private System.Windows.Forms.Label lblDestination;
		private System.Windows.Forms.RadioButton rbPersonal;
		private System.Windows.Forms.RadioButton rbWorkgroup;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.Label lblTemplates;
		private System.Windows.Forms.CheckedListBox lbTemplates;
		private System.Windows.Forms.CheckBox chkRibbon;
		private System.Windows.Forms.CheckBox chkAutoLoad;
		private System.Windows.Forms.CheckBox chkPersonalFolder;
		private System.Windows.Forms.LinkLabel llUpdate;
		private System.Windows.Forms.Button bttnInstall;
		private System.Windows.Forms.Button bttnClose;
	}
}
