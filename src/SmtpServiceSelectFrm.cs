/*
 * Shows a small picker window with one button per outgoing mail service type: SMTP server, Google,
 * Postal API, SendGrid API and Amazon SES API. Clicking a button opens that service's add form as
 * a modal dialog in new-entry mode (IsEditing false, UserId 0), then closes the picker once that
 * dialog returns. On load, the Google and Postal buttons are enabled or disabled from saved
 * settings, and the DisableGoogle property can force Google off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SuperEmailSender.Properties;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace SuperEmailSender
{
    public class SmtpServiceSelectFrm : RadForm
    {
        /// <summary>
        /// Read only in the Load handler, so it must be set before the form is shown; true disables
        /// the Google button even when the setting allows it.
        /// </summary>
        public bool DisableGoogle { get; set; }
        /// <summary>
        /// Passed on only to the SMTP, Postal and Google add forms.
        /// </summary>
        public bool showAds { get; set; }

        private RadButton BtnSMTP;
        private RadButton btnGsuite;
        private Office2013LightTheme office2013LightTheme1;
        private RadButton radButtonPostal;
        private RadButton radButtonSendGrid;
        private RadButton radButtonAmazonSes;

        private System.ComponentModel.IContainer components = null;

        public SmtpServiceSelectFrm()
        {
            InitializeComponent();
        }

        private void BtnSMTP_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the add form closes, and the picker then closes whatever
            // that dialog's result was.
            var frm = new AddServerFrm() { IsEditing = false, UserId = 0, showAds = this.showAds };
            frm.ShowDialog();
            this.Close();
        }

        private void radButtonAmazonSes_Click(object sender, EventArgs e)
        {
            // Unlike the SMTP, Postal and Google handlers, this one passes no showAds value.
            var frm = new AddAmazonSesForm() { IsEditing = false, UserId = 0 };
            frm.ShowDialog();
            this.Close();
        }

        private void radButtonSendGrid_Click(object sender, EventArgs e)
        {
            var frm = new SuperEmailSender.Forms.AddSendGridForm() { IsEditing = false, UserId = 0 };
            frm.ShowDialog();
            this.Close();
        }

        private void radButtonPostal_Click(object sender, EventArgs e)
        {
            var frm = new AddPostalApiFrm() { IsEditing = false, UserId = 0, showAds = this.showAds };
            frm.ShowDialog();
            this.Close();
        }

       

        private void btnGsuite_Click(object sender, EventArgs e)
        {
            var frm = new AddGsuiteFrm() { IsEditing = false, UserId = 0 , showAds = this.showAds };
            frm.ShowDialog();
            this.Close();
        }

        private void SmtpServiceSelectFrm_Load(object sender, EventArgs e)
        {
            btnGsuite.Enabled = Settings.Default.l_googleApi;
            radButtonPostal.Enabled = Settings.Default.l_postalApi;

            // This check runs after the settings assignment, so DisableGoogle always overrides the
            // saved Google setting.
            if (this.DisableGoogle)
            {
                this.btnGsuite.Enabled = false;
            }

        }

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.radButtonAmazonSes = new Telerik.WinControls.UI.RadButton();
            this.radButtonSendGrid = new Telerik.WinControls.UI.RadButton();
            this.radButtonPostal = new Telerik.WinControls.UI.RadButton();
            this.btnGsuite = new Telerik.WinControls.UI.RadButton();
            this.BtnSMTP = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAmazonSes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonSendGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonPostal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGsuite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSMTP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radButtonAmazonSes
            // 
            this.radButtonAmazonSes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radButtonAmazonSes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.radButtonAmazonSes.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__21_;
            this.radButtonAmazonSes.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radButtonAmazonSes.Location = new System.Drawing.Point(176, 230);
            this.radButtonAmazonSes.Name = "radButtonAmazonSes";
            this.radButtonAmazonSes.Size = new System.Drawing.Size(141, 94);
            this.radButtonAmazonSes.TabIndex = 6;
            this.radButtonAmazonSes.Text = "Amazon SES API";
            this.radButtonAmazonSes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radButtonAmazonSes.ThemeName = "Office2013Light";
            this.radButtonAmazonSes.Click += new System.EventHandler(this.radButtonAmazonSes_Click);
            // 
            // radButtonSendGrid
            // 
            this.radButtonSendGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radButtonSendGrid.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.radButtonSendGrid.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__22_;
            this.radButtonSendGrid.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radButtonSendGrid.Location = new System.Drawing.Point(17, 230);
            this.radButtonSendGrid.Name = "radButtonSendGrid";
            this.radButtonSendGrid.Size = new System.Drawing.Size(141, 94);
            this.radButtonSendGrid.TabIndex = 5;
            this.radButtonSendGrid.Text = "Sendgrid API";
            this.radButtonSendGrid.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radButtonSendGrid.ThemeName = "Office2013Light";
            this.radButtonSendGrid.Click += new System.EventHandler(this.radButtonSendGrid_Click);
            // 
            // radButtonPostal
            // 
            this.radButtonPostal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radButtonPostal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.radButtonPostal.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__26_;
            this.radButtonPostal.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radButtonPostal.Location = new System.Drawing.Point(305, 12);
            this.radButtonPostal.Name = "radButtonPostal";
            this.radButtonPostal.Size = new System.Drawing.Size(141, 94);
            this.radButtonPostal.TabIndex = 3;
            this.radButtonPostal.Text = "Postal API";
            this.radButtonPostal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radButtonPostal.ThemeName = "Office2013Light";
            this.radButtonPostal.Click += new System.EventHandler(this.radButtonPostal_Click);
            // 
            // btnGsuite
            // 
            this.btnGsuite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGsuite.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btnGsuite.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__24_;
            this.btnGsuite.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnGsuite.Location = new System.Drawing.Point(158, 12);
            this.btnGsuite.Name = "btnGsuite";
            this.btnGsuite.Size = new System.Drawing.Size(141, 94);
            this.btnGsuite.TabIndex = 1;
            this.btnGsuite.Text = "Google";
            this.btnGsuite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnGsuite.ThemeName = "Office2013Light";
            this.btnGsuite.Click += new System.EventHandler(this.btnGsuite_Click);
            // 
            // BtnSMTP
            // 
            this.BtnSMTP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSMTP.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.BtnSMTP.Image = global::SuperEmailSender.Properties.Resources.Untitled_design__20_;
            this.BtnSMTP.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnSMTP.Location = new System.Drawing.Point(11, 12);
            this.BtnSMTP.Name = "BtnSMTP";
            this.BtnSMTP.Size = new System.Drawing.Size(141, 94);
            this.BtnSMTP.TabIndex = 0;
            this.BtnSMTP.Text = "SMTP Server";
            this.BtnSMTP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnSMTP.ThemeName = "Office2013Light";
            this.BtnSMTP.Click += new System.EventHandler(this.BtnSMTP_Click);
            // 
            // SmtpServiceSelectFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 122);
            this.Controls.Add(this.radButtonAmazonSes);
            this.Controls.Add(this.radButtonSendGrid);
            this.Controls.Add(this.radButtonPostal);
            this.Controls.Add(this.btnGsuite);
            this.Controls.Add(this.BtnSMTP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SmtpServiceSelectFrm";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Service to Add:";
            this.ThemeName = "Office2013Light";
            this.Load += new System.EventHandler(this.SmtpServiceSelectFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radButtonAmazonSes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonSendGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonPostal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGsuite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSMTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
