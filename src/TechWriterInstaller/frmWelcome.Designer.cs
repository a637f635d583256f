namespace TechWriterInstaller
{
	partial class frmWelcome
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWelcome));
            this.pnlHead = new System.Windows.Forms.Panel();
            this.lblThanks = new System.Windows.Forms.Label();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.bttnImport = new System.Windows.Forms.Button();
            this.bttnPurchase = new System.Windows.Forms.Button();
            this.bttnExit = new System.Windows.Forms.Button();
            this.llVisitWebsite = new System.Windows.Forms.LinkLabel();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblThanks
            // 
            this.lblThanks.AutoSize = true;
            this.lblThanks.Location = new System.Drawing.Point(34, 108);
            this.lblThanks.Name = "lblThanks";
            this.lblThanks.Size = new System.Drawing.Size(259, 13);
            this.lblThanks.TabIndex = 1;
            this.lblThanks.Text = "Thank you for purchasing our Tech Writer templates. ";
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new System.Drawing.Point(34, 151);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(282, 13);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "Please add your license to get started with the installation. ";
            // 
            // bttnImport
            // 
            this.bttnImport.Location = new System.Drawing.Point(37, 208);
            this.bttnImport.Name = "bttnImport";
            this.bttnImport.Size = new System.Drawing.Size(146, 35);
            this.bttnImport.TabIndex = 3;
            this.bttnImport.Text = "Import license file";
            this.bttnImport.UseVisualStyleBackColor = true;
            this.bttnImport.Click += new System.EventHandler(this.bttnImport_Click);
            // 
            // bttnPurchase
            // 
            this.bttnPurchase.Location = new System.Drawing.Point(200, 208);
            this.bttnPurchase.Name = "bttnPurchase";
            this.bttnPurchase.Size = new System.Drawing.Size(146, 35);
            this.bttnPurchase.TabIndex = 4;
            this.bttnPurchase.Text = "Purchase license";
            this.bttnPurchase.UseVisualStyleBackColor = true;
            this.bttnPurchase.Click += new System.EventHandler(this.bttnPurchase_Click);
            // 
            // bttnExit
            // 
            this.bttnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnExit.Location = new System.Drawing.Point(363, 208);
            this.bttnExit.Name = "bttnExit";
            this.bttnExit.Size = new System.Drawing.Size(146, 35);
            this.bttnExit.TabIndex = 5;
            this.bttnExit.Text = "Exit installer";
            this.bttnExit.UseVisualStyleBackColor = true;
            // 
            // llVisitWebsite
            // 
            this.llVisitWebsite.AutoSize = true;
            this.llVisitWebsite.Location = new System.Drawing.Point(34, 271);
            this.llVisitWebsite.Name = "llVisitWebsite";
            this.llVisitWebsite.Size = new System.Drawing.Size(162, 13);
            this.llVisitWebsite.TabIndex = 6;
            this.llVisitWebsite.TabStop = true;
            this.llVisitWebsite.Text = "https://www.vendor.example/";
            this.llVisitWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llVisitWebsite_LinkClicked);
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = System.Drawing.Color.Gray;
            this.pnlSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator.Location = new System.Drawing.Point(0, 85);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(540, 2);
            this.pnlSeparator.TabIndex = 4;
            // 
            // pnlHead
            // 
            this.pnlHead.BackColor = System.Drawing.Color.White;
            this.pnlHead.BackgroundImage = global::TechWriterInstaller.Properties.Resources.Banner;
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHead.Location = new System.Drawing.Point(0, 0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(540, 85);
            this.pnlHead.TabIndex = 0;
            // 
            // frmWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 293);
            this.Controls.Add(this.pnlSeparator);
            this.Controls.Add(this.llVisitWebsite);
            this.Controls.Add(this.bttnExit);
            this.Controls.Add(this.bttnPurchase);
            this.Controls.Add(this.bttnImport);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblThanks);
            this.Controls.Add(this.pnlHead);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWelcome";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Panel pnlHead;
		private System.Windows.Forms.Label lblThanks;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Button bttnImport;
		private System.Windows.Forms.Button bttnPurchase;
		private System.Windows.Forms.Button bttnExit;
		private System.Windows.Forms.LinkLabel llVisitWebsite;
		private System.Windows.Forms.Panel pnlSeparator;
	}
}
