using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddPostalApiFrm
{
    private PictureBox pictureBox1;
    private Label label1;
    private Label label6;
    private TextBox TxtBxFriendlyName;
    private Label label4;
    private TextBox textBoxFromName;
    private Label label5;
    private TextBox textBoxFromEmail;
    private Label label3;
    private TextBox textBoxReplyTo;
    private Label label9;
    private TextBox textBoxServerAddress;
    private Label label2;
    private TextBox textBoxApiKey;
    private RadButton radButtonAccept;
    private PictureBox PictureBoxAd1;

    private IContainer components = null;

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();
            _smtpDb.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        pictureBox1 = new PictureBox();
        label1 = new Label();
        label6 = new Label();
        TxtBxFriendlyName = new TextBox();
        label4 = new Label();
        textBoxFromName = new TextBox();
        label5 = new Label();
        textBoxFromEmail = new TextBox();
        label3 = new Label();
        textBoxReplyTo = new TextBox();
        label9 = new Label();
        textBoxServerAddress = new TextBox();
        label2 = new Label();
        textBoxApiKey = new TextBox();
        radButtonAccept = new RadButton();
        PictureBoxAd1 = new PictureBox();
        ((ISupportInitialize)pictureBox1).BeginInit();
        ((ISupportInitialize)radButtonAccept).BeginInit();
        ((ISupportInitialize)PictureBoxAd1).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // pictureBox1
        // 
        pictureBox1.Image = Properties.Resources.Untitled_design__26_;
        pictureBox1.Location = new Point(15, 12);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(100, 70);
        pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox1.TabIndex = 69;
        pictureBox1.TabStop = false;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Segoe UI", 16F);
        label1.Location = new Point(143, 12);
        label1.Name = "label1";
        label1.Size = new Size(150, 30);
        label1.TabIndex = 70;
        label1.Text = "New Postal API";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new Point(12, 101);
        label6.Name = "label6";
        label6.Size = new Size(90, 15);
        label6.TabIndex = 66;
        label6.Text = "Friendly Name: ";
        // 
        // TxtBxFriendlyName
        // 
        TxtBxFriendlyName.Location = new Point(115, 98);
        TxtBxFriendlyName.Name = "TxtBxFriendlyName";
        TxtBxFriendlyName.Size = new Size(220, 20);
        TxtBxFriendlyName.TabIndex = 0;
        TxtBxFriendlyName.Tag = "0";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new Point(12, 137);
        label4.Name = "label4";
        label4.Size = new Size(76, 15);
        label4.TabIndex = 57;
        label4.Text = "From Name: ";
        label4.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // textBoxFromName
        // 
        textBoxFromName.Location = new Point(115, 134);
        textBoxFromName.Name = "textBoxFromName";
        textBoxFromName.Size = new Size(220, 20);
        textBoxFromName.TabIndex = 1;
        textBoxFromName.Tag = "1";
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new Point(12, 173);
        label5.Name = "label5";
        label5.Size = new Size(73, 15);
        label5.TabIndex = 59;
        label5.Text = "From Email: ";
        label5.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // textBoxFromEmail
        // 
        textBoxFromEmail.Location = new Point(115, 170);
        textBoxFromEmail.Name = "textBoxFromEmail";
        textBoxFromEmail.Size = new Size(220, 20);
        textBoxFromEmail.TabIndex = 2;
        textBoxFromEmail.Tag = "2";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new Point(12, 209);
        label3.Name = "label3";
        label3.Size = new Size(53, 15);
        label3.TabIndex = 61;
        label3.Text = "Reply to:";
        label3.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // textBoxReplyTo
        // 
        textBoxReplyTo.Location = new Point(115, 206);
        textBoxReplyTo.Name = "textBoxReplyTo";
        textBoxReplyTo.Size = new Size(220, 20);
        textBoxReplyTo.TabIndex = 3;
        textBoxReplyTo.Tag = "3";
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Location = new Point(12, 245);
        label9.Name = "label9";
        label9.Size = new Size(91, 15);
        label9.TabIndex = 62;
        label9.Text = "Server Address: ";
        // 
        // textBoxServerAddress
        // 
        textBoxServerAddress.Location = new Point(115, 242);
        textBoxServerAddress.Name = "textBoxServerAddress";
        textBoxServerAddress.Size = new Size(220, 20);
        textBoxServerAddress.TabIndex = 4;
        textBoxServerAddress.Tag = "4";
        textBoxServerAddress.Text = "https://";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(12, 281);
        label2.Name = "label2";
        label2.Size = new Size(50, 15);
        label2.TabIndex = 63;
        label2.Text = "API Key: ";
        // 
        // textBoxApiKey
        // 
        textBoxApiKey.Location = new Point(115, 278);
        textBoxApiKey.Name = "textBoxApiKey";
        textBoxApiKey.PasswordChar = '●';
        textBoxApiKey.Size = new Size(220, 20);
        textBoxApiKey.TabIndex = 5;
        textBoxApiKey.Tag = "5";
        // 
        // radButtonAccept
        // 
        radButtonAccept.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonAccept.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonAccept.Image = Properties.Resources.emailnotbad;
        radButtonAccept.Location = new Point(215, 320);
        radButtonAccept.Name = "radButtonAccept";
        radButtonAccept.Size = new Size(119, 41);
        radButtonAccept.TabIndex = 6;
        radButtonAccept.Tag = "6";
        radButtonAccept.Text = "Accept";
        radButtonAccept.TextImageRelation = TextImageRelation.TextBeforeImage;
        radButtonAccept.ThemeName = "Office2013Light";
        radButtonAccept.Click += radButtonAccept_Click;
        // 
        // PictureBoxAd1
        // 
        PictureBoxAd1.BorderStyle = BorderStyle.FixedSingle;
        PictureBoxAd1.Cursor = Cursors.Hand;
        PictureBoxAd1.Image = Properties.Resources.Copy_of_Cold_System_Blog_Top_Banner__1_;
        PictureBoxAd1.Location = new Point(15, 374);
        PictureBoxAd1.Name = "PictureBoxAd1";
        PictureBoxAd1.Size = new Size(320, 100);
        PictureBoxAd1.SizeMode = PictureBoxSizeMode.StretchImage;
        PictureBoxAd1.TabIndex = 123;
        PictureBoxAd1.TabStop = false;
        PictureBoxAd1.Click += PictureBoxAd1_Click;
        // 
        // AddPostalApiFrm
        // 
        AcceptButton = radButtonAccept;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 486);
        Controls.Add(PictureBoxAd1);
        Controls.Add(radButtonAccept);
        Controls.Add(textBoxApiKey);
        Controls.Add(label2);
        Controls.Add(textBoxServerAddress);
        Controls.Add(label9);
        Controls.Add(textBoxReplyTo);
        Controls.Add(label3);
        Controls.Add(textBoxFromEmail);
        Controls.Add(label5);
        Controls.Add(textBoxFromName);
        Controls.Add(label4);
        Controls.Add(TxtBxFriendlyName);
        Controls.Add(label6);
        Controls.Add(label1);
        Controls.Add(pictureBox1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AddPostalApiFrm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Add New Postal Service";
        ThemeName = "Office2013Light";
        Load += AddPostalApiFrm_Load;
        ((ISupportInitialize)pictureBox1).EndInit();
        ((ISupportInitialize)radButtonAccept).EndInit();
        ((ISupportInitialize)PictureBoxAd1).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
