namespace TechWriterInstaller
{
	partial class frmReportBug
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
            this.lblIntro = new System.Windows.Forms.Label();
            this.txtError = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.bttnSend = new System.Windows.Forms.Button();
            this.bttnDontSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblIntro
            // 
            this.lblIntro.Location = new System.Drawing.Point(12, 9);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(418, 30);
            this.lblIntro.TabIndex = 0;
            this.lblIntro.Text = "An unexpected error occurred. Please send us a report so that we can fix it.";
            // 
            // txtError
            // 
            this.txtError.Location = new System.Drawing.Point(15, 42);
            this.txtError.Multiline = true;
            this.txtError.Name = "txtError";
            this.txtError.ReadOnly = true;
            this.txtError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtError.Size = new System.Drawing.Size(415, 60);
            this.txtError.TabIndex = 1;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(12, 112);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(123, 13);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "Your e-mail (optional):";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(15, 128);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(415, 20);
            this.txtEmail.TabIndex = 3;
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.Location = new System.Drawing.Point(12, 156);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(228, 13);
            this.lblComments.TabIndex = 4;
            this.lblComments.Text = "What were you doing when the error occurred?";
            // 
            // txtComments
            // 
            this.txtComments.AcceptsReturn = true;
            this.txtComments.Location = new System.Drawing.Point(15, 172);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComments.Size = new System.Drawing.Size(415, 80);
            this.txtComments.TabIndex = 5;
            // 
            // bttnSend
            // 
            this.bttnSend.Location = new System.Drawing.Point(273, 262);
            this.bttnSend.Name = "bttnSend";
            this.bttnSend.Size = new System.Drawing.Size(75, 23);
            this.bttnSend.TabIndex = 6;
            this.bttnSend.Text = "Send";
            this.bttnSend.UseVisualStyleBackColor = true;
            this.bttnSend.Click += new System.EventHandler(this.bttnSend_Click);
            // 
            // bttnDontSend
            // 
            this.bttnDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnDontSend.Location = new System.Drawing.Point(354, 262);
            this.bttnDontSend.Name = "bttnDontSend";
            this.bttnDontSend.Size = new System.Drawing.Size(75, 23);
            this.bttnDontSend.TabIndex = 7;
            this.bttnDontSend.Text = "Don't Send";
            this.bttnDontSend.UseVisualStyleBackColor = true;
            // 
            // frmReportBug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bttnDontSend;
            this.ClientSize = new System.Drawing.Size(442, 297);
            this.Controls.Add(this.bttnDontSend);
            this.Controls.Add(this.bttnSend);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtError);
            this.Controls.Add(this.lblIntro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReportBug";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechWriter Template Installer - Error";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblIntro;
		private System.Windows.Forms.TextBox txtError;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.Button bttnSend;
		private System.Windows.Forms.Button bttnDontSend;
	}
}
