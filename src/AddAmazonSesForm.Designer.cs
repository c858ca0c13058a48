using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddAmazonSesForm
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
    private Label label2;
    private TextBox textBoxAccessKey;
    private Label label7;
    private TextBox textBoxSecret;
    private Label label8;
    private RadDropDownList CB_DropList_Region;
    private RadButton radButtonAccept;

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
        var dropDownListItem1 = new RadListDataItem();
        var dropDownListItem2 = new RadListDataItem();
        var dropDownListItem3 = new RadListDataItem();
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
        label2 = new Label();
        textBoxAccessKey = new TextBox();
        label7 = new Label();
        textBoxSecret = new TextBox();
        label8 = new Label();
        CB_DropList_Region = new RadDropDownList();
        radButtonAccept = new RadButton();
        ((ISupportInitialize)pictureBox1).BeginInit();
        ((ISupportInitialize)CB_DropList_Region).BeginInit();
        ((ISupportInitialize)radButtonAccept).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // pictureBox1
        // 
        pictureBox1.Image = Properties.Resources.Untitled_design__21_;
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
        label1.Size = new Size(170, 30);
        label1.TabIndex = 70;
        label1.Text = "New Amazon SES";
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
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(12, 245);
        label2.Name = "label2";
        label2.Size = new Size(69, 15);
        label2.TabIndex = 62;
        label2.Text = "Access Key: ";
        // 
        // textBoxAccessKey
        // 
        textBoxAccessKey.Location = new Point(115, 242);
        textBoxAccessKey.Name = "textBoxAccessKey";
        textBoxAccessKey.Size = new Size(220, 20);
        textBoxAccessKey.TabIndex = 4;
        textBoxAccessKey.Tag = "4";
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Location = new Point(12, 281);
        label7.Name = "label7";
        label7.Size = new Size(67, 15);
        label7.TabIndex = 63;
        label7.Text = "Secret Key: ";
        // 
        // textBoxSecret
        // 
        textBoxSecret.Location = new Point(115, 278);
        textBoxSecret.Name = "textBoxSecret";
        textBoxSecret.PasswordChar = '●';
        textBoxSecret.Size = new Size(220, 20);
        textBoxSecret.TabIndex = 5;
        textBoxSecret.Tag = "5";
        // 
        // label8
        // 
        label8.AutoSize = true;
        label8.Location = new Point(12, 317);
        label8.Name = "label8";
        label8.Size = new Size(47, 15);
        label8.TabIndex = 64;
        label8.Text = "Region: ";
        // 
        // CB_DropList_Region
        // 
        CB_DropList_Region.BackColor = SystemColors.ControlLightLight;
        CB_DropList_Region.DropDownStyle = RadDropDownStyle.DropDownList;
        dropDownListItem1.Text = "US West (Oregon) us-west-2";
        dropDownListItem2.Text = "US East (N. Virginia) us-east-1";
        dropDownListItem3.Text = "US West (N. California) us-west-1";
        CB_DropList_Region.Items.Add(dropDownListItem1);
        CB_DropList_Region.Items.Add(dropDownListItem2);
        CB_DropList_Region.Items.Add(dropDownListItem3);
        CB_DropList_Region.Location = new Point(115, 314);
        CB_DropList_Region.Name = "CB_DropList_Region";
        CB_DropList_Region.Size = new Size(220, 20);
        CB_DropList_Region.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
        CB_DropList_Region.TabIndex = 6;
        CB_DropList_Region.Tag = "6";
        CB_DropList_Region.ThemeName = "Office2013Light";
        // 
        // radButtonAccept
        // 
        radButtonAccept.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonAccept.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonAccept.Image = Properties.Resources.emailnotbad;
        radButtonAccept.Location = new Point(215, 356);
        radButtonAccept.Name = "radButtonAccept";
        radButtonAccept.Size = new Size(119, 41);
        radButtonAccept.TabIndex = 7;
        radButtonAccept.Tag = "7";
        radButtonAccept.Text = "Accept";
        radButtonAccept.TextImageRelation = TextImageRelation.TextBeforeImage;
        radButtonAccept.ThemeName = "Office2013Light";
        radButtonAccept.Click += radButtonAccept_Click;
        // 
        // AddAmazonSesForm
        // 
        AcceptButton = radButtonAccept;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 410);
        Controls.Add(radButtonAccept);
        Controls.Add(CB_DropList_Region);
        Controls.Add(label8);
        Controls.Add(textBoxSecret);
        Controls.Add(label7);
        Controls.Add(textBoxAccessKey);
        Controls.Add(label2);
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
        Name = "AddAmazonSesForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Add New Amazon SES Service";
        ThemeName = "Office2013Light";
        Load += AddAmazonSesForm_Load;
        ((ISupportInitialize)pictureBox1).EndInit();
        ((ISupportInitialize)CB_DropList_Region).EndInit();
        ((ISupportInitialize)radButtonAccept).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
