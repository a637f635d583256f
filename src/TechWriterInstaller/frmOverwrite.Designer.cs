namespace TechWriterInstaller
{
	partial class frmOverwrite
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
            this.label1 = new System.Windows.Forms.Label();
            this.lbExistingTemplates = new System.Windows.Forms.ListBox();
            this.bttnCancel = new System.Windows.Forms.Button();
            this.bttnOverwrite = new System.Windows.Forms.Button();
            this.bttnOpenFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(302, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Do you want to overwrite these existing TechWriter templates?";
            // 
            // lbExistingTemplates
            // 
            this.lbExistingTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbExistingTemplates.FormattingEnabled = true;
            this.lbExistingTemplates.IntegralHeight = false;
            this.lbExistingTemplates.Location = new System.Drawing.Point(15, 25);
            this.lbExistingTemplates.Name = "lbExistingTemplates";
            this.lbExistingTemplates.Size = new System.Drawing.Size(415, 121);
            this.lbExistingTemplates.TabIndex = 1;
            // 
            // bttnCancel
            // 
            this.bttnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Location = new System.Drawing.Point(354, 152);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Size = new System.Drawing.Size(75, 23);
            this.bttnCancel.TabIndex = 2;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.UseVisualStyleBackColor = true;
            // 
            // bttnOverwrite
            // 
            this.bttnOverwrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bttnOverwrite.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bttnOverwrite.Location = new System.Drawing.Point(273, 152);
            this.bttnOverwrite.Name = "bttnOverwrite";
            this.bttnOverwrite.Size = new System.Drawing.Size(75, 23);
            this.bttnOverwrite.TabIndex = 2;
            this.bttnOverwrite.Text = "Overwrite";
            this.bttnOverwrite.UseVisualStyleBackColor = true;
            // 
            // bttnOpenFolder
            // 
            this.bttnOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bttnOpenFolder.Location = new System.Drawing.Point(15, 151);
            this.bttnOpenFolder.Name = "bttnOpenFolder";
            this.bttnOpenFolder.Size = new System.Drawing.Size(137, 23);
            this.bttnOpenFolder.TabIndex = 3;
            this.bttnOpenFolder.Text = "Open Template Folder";
            this.bttnOpenFolder.UseVisualStyleBackColor = true;
            this.bttnOpenFolder.Click += new System.EventHandler(this.bttnOpenFolder_Click);
            // 
            // frmOverwrite
            // 
            this.AcceptButton = this.bttnOverwrite;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(442, 187);
            this.Controls.Add(this.bttnOpenFolder);
            this.Controls.Add(this.bttnOverwrite);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.lbExistingTemplates);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOverwrite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TechWriter Template Installer";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lbExistingTemplates;
		private System.Windows.Forms.Button bttnCancel;
		private System.Windows.Forms.Button bttnOverwrite;
		private System.Windows.Forms.Button bttnOpenFolder;
	}
}
