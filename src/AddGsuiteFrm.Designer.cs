namespace SuperEmailSender
{
    partial class AddGsuiteFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxClientID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.TxtBxFriendlyName = new System.Windows.Forms.TextBox();
            this.textBoxReplyTo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFromEmail = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxFromName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.radButtonAccept = new Telerik.WinControls.UI.RadButton();
            this.label10 = new System.Windows.Forms.Label();
            this.TxtBxSecret = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxToken = new System.Windows.Forms.TextBox();
            this.linkLabelTutorial = new System.Windows.Forms.LinkLabel();
            this.radButtonAuthenticateGoogle = new Telerik.WinControls.UI.RadButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PictureBoxAd1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAccept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAuthenticateGoogle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAd1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxClientID
            // 
            this.textBoxClientID.Location = new System.Drawing.Point(94, 51);
            this.textBoxClientID.Name = "textBoxClientID";
            this.textBoxClientID.Size = new System.Drawing.Size(237, 20);
            this.textBoxClientID.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 15);
            this.label2.TabIndex = 136;
            this.label2.Text = "Client ID:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(2, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 15);
            this.label6.TabIndex = 135;
            this.label6.Text = "Friendly Name: ";
            // 
            // TxtBxFriendlyName
            // 
            this.TxtBxFriendlyName.Location = new System.Drawing.Point(94, 9);
            this.TxtBxFriendlyName.Name = "TxtBxFriendlyName";
            this.TxtBxFriendlyName.Size = new System.Drawing.Size(237, 20);
            this.TxtBxFriendlyName.TabIndex = 0;
            // 
            // textBoxReplyTo
            // 
            this.textBoxReplyTo.Location = new System.Drawing.Point(95, 242);
            this.textBoxReplyTo.Name = "textBoxReplyTo";
            this.textBoxReplyTo.Size = new System.Drawing.Size(237, 20);
            this.textBoxReplyTo.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 245);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 15);
            this.label3.TabIndex = 132;
            this.label3.Text = "Reply to:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxFromEmail
            // 
            this.textBoxFromEmail.Location = new System.Drawing.Point(95, 206);
            this.textBoxFromEmail.Name = "textBoxFromEmail";
            this.textBoxFromEmail.Size = new System.Drawing.Size(237, 20);
            this.textBoxFromEmail.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(2, 209);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 15);
            this.label5.TabIndex = 130;
            this.label5.Text = "From Email: ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxFromName
            // 
            this.textBoxFromName.Location = new System.Drawing.Point(95, 170);
            this.textBoxFromName.Name = "textBoxFromName";
            this.textBoxFromName.Size = new System.Drawing.Size(237, 20);
            this.textBoxFromName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 173);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 15);
            this.label4.TabIndex = 128;
            this.label4.Text = "From Name: ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radButtonAccept
            // 
            this.radButtonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonAccept.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radButtonAccept.Image = global::SuperEmailSender.Properties.Resources.emailnotbad;
            this.radButtonAccept.Location = new System.Drawing.Point(212, 457);
            this.radButtonAccept.Name = "radButtonAccept";
            this.radButtonAccept.Size = new System.Drawing.Size(129, 41);
            this.radButtonAccept.TabIndex = 7;
            this.radButtonAccept.Text = "Accept";
            this.radButtonAccept.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.radButtonAccept.ThemeName = "Office2013Light";
            this.radButtonAccept.Click += new System.EventHandler(this.radButtonAccept_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(2, 84);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(42, 15);
            this.label10.TabIndex = 126;
            this.label10.Text = "Secret:";
            // 
            // TxtBxSecret
            // 
            this.TxtBxSecret.Location = new System.Drawing.Point(95, 81);
            this.TxtBxSecret.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TxtBxSecret.Name = "TxtBxSecret";
            this.TxtBxSecret.PasswordChar = '*';
            this.TxtBxSecret.Size = new System.Drawing.Size(236, 20);
            this.TxtBxSecret.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.label1.Location = new System.Drawing.Point(135, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 30);
            this.label1.TabIndex = 124;
            this.label1.Text = "Add Gsuite Service";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(2, 292);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 15);
            this.label7.TabIndex = 139;
            this.label7.Text = "Token:";
            // 
            // textBoxToken
            // 
            this.textBoxToken.Location = new System.Drawing.Point(95, 289);
            this.textBoxToken.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.PasswordChar = '*';
            this.textBoxToken.ReadOnly = true;
            this.textBoxToken.Size = new System.Drawing.Size(236, 20);
            this.textBoxToken.TabIndex = 138;
            // 
            // linkLabelTutorial
            // 
            this.linkLabelTutorial.AutoSize = true;
            this.linkLabelTutorial.Location = new System.Drawing.Point(92, 106);
            this.linkLabelTutorial.Name = "linkLabelTutorial";
            this.linkLabelTutorial.Size = new System.Drawing.Size(177, 15);
            this.linkLabelTutorial.TabIndex = 140;
            this.linkLabelTutorial.TabStop = true;
            this.linkLabelTutorial.Text = "How to get Client ID and Secret?";
            this.linkLabelTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTutorial_LinkClicked);
            // 
            // radButtonAuthenticateGoogle
            // 
            this.radButtonAuthenticateGoogle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonAuthenticateGoogle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radButtonAuthenticateGoogle.Image = global::SuperEmailSender.Properties.Resources.iconfinder_new_google_favicon_682665;
            this.radButtonAuthenticateGoogle.Location = new System.Drawing.Point(218, 316);
            this.radButtonAuthenticateGoogle.Name = "radButtonAuthenticateGoogle";
            this.radButtonAuthenticateGoogle.Size = new System.Drawing.Size(112, 27);
            this.radButtonAuthenticateGoogle.TabIndex = 6;
            this.radButtonAuthenticateGoogle.Text = "Authenticate";
            this.radButtonAuthenticateGoogle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radButtonAuthenticateGoogle.ThemeName = "Office2013Light";
            this.radButtonAuthenticateGoogle.Click += new System.EventHandler(this.radButtonAuthenticateGoogle_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__24_;
            this.pictureBox1.Location = new System.Drawing.Point(10, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 123;
            this.pictureBox1.TabStop = false;
            // 
            // PictureBoxAd1
            // 
            this.PictureBoxAd1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PictureBoxAd1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PictureBoxAd1.Image = global::SuperEmailSender.Properties.Resources.Copy_of_Cold_System_Blog_Top_Banner__1_;
            this.PictureBoxAd1.Location = new System.Drawing.Point(23, 522);
            this.PictureBoxAd1.Name = "PictureBoxAd1";
            this.PictureBoxAd1.Size = new System.Drawing.Size(320, 100);
            this.PictureBoxAd1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBoxAd1.TabIndex = 141;
            this.PictureBoxAd1.TabStop = false;
            this.PictureBoxAd1.Click += new System.EventHandler(this.PictureBoxAd1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.TxtBxSecret);
            this.panel1.Controls.Add(this.radButtonAuthenticateGoogle);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.linkLabelTutorial);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.textBoxFromName);
            this.panel1.Controls.Add(this.textBoxToken);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.textBoxClientID);
            this.panel1.Controls.Add(this.textBoxFromEmail);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxReplyTo);
            this.panel1.Controls.Add(this.TxtBxFriendlyName);
            this.panel1.Location = new System.Drawing.Point(8, 78);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 365);
            this.panel1.TabIndex = 142;
            // 
            // AddGsuiteFrm
            // 
            this.AcceptButton = this.radButtonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(366, 636);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PictureBoxAd1);
            this.Controls.Add(this.radButtonAccept);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddGsuiteFrm";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Gsuite/Gmail Service";
            this.ThemeName = "Office2013Light";
            this.Load += new System.EventHandler(this.AddGsuiteFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAccept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAuthenticateGoogle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAd1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBoxClientID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TxtBxFriendlyName;
        private System.Windows.Forms.TextBox textBoxReplyTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxFromEmail;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxFromName;
        private System.Windows.Forms.Label label4;
        private Telerik.WinControls.UI.RadButton radButtonAccept;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TxtBxSecret;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxToken;
        private System.Windows.Forms.LinkLabel linkLabelTutorial;
        private Telerik.WinControls.UI.RadButton radButtonAuthenticateGoogle;
        private System.Windows.Forms.PictureBox PictureBoxAd1;
        private System.Windows.Forms.Panel panel1;
    }
}
