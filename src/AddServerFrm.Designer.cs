using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddServerFrm
{
    private TextBox textBoxServerName;
    private TextBox textBoxPort;
    private TextBox textBoxUser;
    private TextBox textBoxPass;
    private CheckBox checkBoxAuth;
    private Label label12;
    private Label label11;
    private Label label10;
    private Label label9;
    private RadButton radButtonAccept;
    private TextBox textBoxReplyTo;
    private Label label3;
    private TextBox textBoxFromEmail;
    private Label label5;
    private TextBox textBoxFromName;
    private Label label4;
    private NumericUpDown Main_NumericTimeOut;
    private Label label45;
    private Label label6;
    private TextBox TxtBxFriendlyName;
    private RadDropDownList CB_DropList_SSL;
    private Label label7;
    private PictureBox pictureBox1;
    private Label label1;

    private IContainer components = null;

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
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
        var dropDownListItem4 = new RadListDataItem();
        var dropDownListItem5 = new RadListDataItem();
        textBoxServerName = new TextBox();
        textBoxPort = new TextBox();
        textBoxUser = new TextBox();
        textBoxPass = new TextBox();
        checkBoxAuth = new CheckBox();
        label12 = new Label();
        label11 = new Label();
        label10 = new Label();
        label9 = new Label();
        radButtonAccept = new RadButton();
        textBoxReplyTo = new TextBox();
        label3 = new Label();
        textBoxFromEmail = new TextBox();
        label5 = new Label();
        textBoxFromName = new TextBox();
        label4 = new Label();
        Main_NumericTimeOut = new NumericUpDown();
        label45 = new Label();
        label6 = new Label();
        TxtBxFriendlyName = new TextBox();
        CB_DropList_SSL = new RadDropDownList();
        label7 = new Label();
        pictureBox1 = new PictureBox();
        label1 = new Label();
        PictureBoxAd1 = new PictureBox();
        ((ISupportInitialize)radButtonAccept).BeginInit();
        ((ISupportInitialize)Main_NumericTimeOut).BeginInit();
        ((ISupportInitialize)CB_DropList_SSL).BeginInit();
        ((ISupportInitialize)pictureBox1).BeginInit();
        ((ISupportInitialize)PictureBoxAd1).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // textBoxServerName
        // 
        textBoxServerName.Location = new Point(115, 134);
        textBoxServerName.Name = "textBoxServerName";
        textBoxServerName.Size = new Size(220, 20);
        textBoxServerName.TabIndex = 1;
        textBoxServerName.Tag = "1";
        // 
        // textBoxPort
        // 
        textBoxPort.Location = new Point(115, 206);
        textBoxPort.Name = "textBoxPort";
        textBoxPort.Size = new Size(220, 20);
        textBoxPort.TabIndex = 3;
        textBoxPort.Tag = "3";
        // 
        // textBoxUser
        // 
        textBoxUser.Location = new Point(115, 254);
        textBoxUser.Name = "textBoxUser";
        textBoxUser.Size = new Size(220, 20);
        textBoxUser.TabIndex = 4;
        textBoxUser.Tag = "4";
        // 
        // textBoxPass
        // 
        textBoxPass.Location = new Point(115, 290);
        textBoxPass.Name = "textBoxPass";
        textBoxPass.PasswordChar = '●';
        textBoxPass.Size = new Size(220, 20);
        textBoxPass.TabIndex = 5;
        textBoxPass.Tag = "5";
        // 
        // checkBoxAuth
        // 
        checkBoxAuth.AutoSize = true;
        checkBoxAuth.Checked = true;
        checkBoxAuth.CheckState = CheckState.Checked;
        checkBoxAuth.Location = new Point(115, 232);
        checkBoxAuth.Name = "checkBoxAuth";
        checkBoxAuth.Size = new Size(160, 19);
        checkBoxAuth.TabIndex = 5;
        checkBoxAuth.Text = "Authentication Required?";
        checkBoxAuth.UseVisualStyleBackColor = true;
        // 
        // label12
        // 
        label12.AutoSize = true;
        label12.Location = new Point(12, 293);
        label12.Name = "label12";
        label12.Size = new Size(60, 15);
        label12.TabIndex = 23;
        label12.Text = "Password:";
        // 
        // label11
        // 
        label11.AutoSize = true;
        label11.Location = new Point(12, 257);
        label11.Name = "label11";
        label11.Size = new Size(36, 15);
        label11.TabIndex = 22;
        label11.Text = "User: ";
        // 
        // label10
        // 
        label10.AutoSize = true;
        label10.Location = new Point(12, 209);
        label10.Name = "label10";
        label10.Size = new Size(32, 15);
        label10.TabIndex = 21;
        label10.Text = "Port:";
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Location = new Point(12, 137);
        label9.Name = "label9";
        label9.Size = new Size(95, 15);
        label9.TabIndex = 20;
        label9.Text = "Server IP/Name: ";
        // 
        // radButtonAccept
        // 
        radButtonAccept.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonAccept.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonAccept.Image = Properties.Resources.emailnotbad;
        radButtonAccept.Location = new Point(215, 468);
        radButtonAccept.Name = "radButtonAccept";
        radButtonAccept.Size = new Size(119, 41);
        radButtonAccept.TabIndex = 10;
        radButtonAccept.Tag = "10";
        radButtonAccept.Text = "Accept";
        radButtonAccept.TextImageRelation = TextImageRelation.TextBeforeImage;
        radButtonAccept.ThemeName = "Office2013Light";
        radButtonAccept.Click += radButtonAccept_Click;
        // 
        // textBoxReplyTo
        // 
        textBoxReplyTo.Location = new Point(115, 398);
        textBoxReplyTo.Name = "textBoxReplyTo";
        textBoxReplyTo.Size = new Size(220, 20);
        textBoxReplyTo.TabIndex = 8;
        textBoxReplyTo.Tag = "8";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new Point(12, 401);
        label3.Name = "label3";
        label3.Size = new Size(53, 15);
        label3.TabIndex = 61;
        label3.Text = "Reply to:";
        label3.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // textBoxFromEmail
        // 
        textBoxFromEmail.Location = new Point(115, 362);
        textBoxFromEmail.Name = "textBoxFromEmail";
        textBoxFromEmail.Size = new Size(220, 20);
        textBoxFromEmail.TabIndex = 7;
        textBoxFromEmail.Tag = "7";
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new Point(12, 365);
        label5.Name = "label5";
        label5.Size = new Size(73, 15);
        label5.TabIndex = 59;
        label5.Text = "From Email: ";
        label5.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // textBoxFromName
        // 
        textBoxFromName.Location = new Point(115, 326);
        textBoxFromName.Name = "textBoxFromName";
        textBoxFromName.Size = new Size(220, 20);
        textBoxFromName.TabIndex = 6;
        textBoxFromName.Tag = "6";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new Point(12, 329);
        label4.Name = "label4";
        label4.Size = new Size(76, 15);
        label4.TabIndex = 57;
        label4.Text = "From Name: ";
        label4.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // Main_NumericTimeOut
        // 
        Main_NumericTimeOut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        Main_NumericTimeOut.Location = new Point(115, 434);
        Main_NumericTimeOut.Maximum = new decimal(new[] { 300, 0, 0, 0 });
        Main_NumericTimeOut.Name = "Main_NumericTimeOut";
        Main_NumericTimeOut.Size = new Size(220, 20);
        Main_NumericTimeOut.TabIndex = 9;
        Main_NumericTimeOut.Tag = "9";
        Main_NumericTimeOut.Value = new decimal(new[] { 30, 0, 0, 0 });
        // 
        // label45
        // 
        label45.AutoSize = true;
        label45.Location = new Point(12, 436);
        label45.Name = "label45";
        label45.Size = new Size(57, 15);
        label45.TabIndex = 63;
        label45.Text = "Timeout: ";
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
        // CB_DropList_SSL
        // 
        CB_DropList_SSL.AutoCompleteMode = AutoCompleteMode.Suggest;
        CB_DropList_SSL.BackColor = SystemColors.ControlLightLight;
        CB_DropList_SSL.DropDownStyle = RadDropDownStyle.DropDownList;
        dropDownListItem1.Text = "Auto";
        dropDownListItem2.Text = "None";
        dropDownListItem3.Text = "SSL";
        dropDownListItem4.Text = "Tls";
        dropDownListItem5.Text = "Tls when available";
        CB_DropList_SSL.Items.Add(dropDownListItem1);
        CB_DropList_SSL.Items.Add(dropDownListItem2);
        CB_DropList_SSL.Items.Add(dropDownListItem3);
        CB_DropList_SSL.Items.Add(dropDownListItem4);
        CB_DropList_SSL.Items.Add(dropDownListItem5);
        CB_DropList_SSL.Location = new Point(115, 170);
        CB_DropList_SSL.MaxDropDownItems = 10;
        CB_DropList_SSL.Name = "CB_DropList_SSL";
        CB_DropList_SSL.NullText = "Please Select a List";
        // 
        // CB_DropList_SSL.RootElement
        // 
        CB_DropList_SSL.RootElement.ControlBounds = new Rectangle(115, 170, 125, 20);
        CB_DropList_SSL.RootElement.StretchVertically = true;
        CB_DropList_SSL.Size = new Size(220, 20);
        CB_DropList_SSL.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
        CB_DropList_SSL.TabIndex = 2;
        CB_DropList_SSL.Tag = "2";
        CB_DropList_SSL.ThemeName = "Office2013Light";
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Location = new Point(12, 170);
        label7.Name = "label7";
        label7.Size = new Size(49, 15);
        label7.TabIndex = 68;
        label7.Text = "Security";
        // 
        // pictureBox1
        // 
        pictureBox1.Image = Properties.Resources.Untitled_design__20_1;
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
        label1.Size = new Size(188, 30);
        label1.TabIndex = 70;
        label1.Text = "New SMTP Server";
        // 
        // PictureBoxAd1
        // 
        PictureBoxAd1.BorderStyle = BorderStyle.FixedSingle;
        PictureBoxAd1.Cursor = Cursors.Hand;
        PictureBoxAd1.Image = Properties.Resources.Copy_of_Cold_System_Blog_Top_Banner__1_;
        PictureBoxAd1.Location = new Point(15, 522);
        PictureBoxAd1.Name = "PictureBoxAd1";
        PictureBoxAd1.Size = new Size(320, 100);
        PictureBoxAd1.SizeMode = PictureBoxSizeMode.StretchImage;
        PictureBoxAd1.TabIndex = 123;
        PictureBoxAd1.TabStop = false;
        PictureBoxAd1.Click += PictureBoxAd1_Click;
        // 
        // AddServerFrm
        // 
        AcceptButton = radButtonAccept;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 634);
        Controls.Add(PictureBoxAd1);
        Controls.Add(label1);
        Controls.Add(pictureBox1);
        Controls.Add(label7);
        Controls.Add(CB_DropList_SSL);
        Controls.Add(label6);
        Controls.Add(TxtBxFriendlyName);
        Controls.Add(Main_NumericTimeOut);
        Controls.Add(label45);
        Controls.Add(textBoxReplyTo);
        Controls.Add(label3);
        Controls.Add(textBoxFromEmail);
        Controls.Add(label5);
        Controls.Add(textBoxFromName);
        Controls.Add(label4);
        Controls.Add(radButtonAccept);
        Controls.Add(label12);
        Controls.Add(label11);
        Controls.Add(label10);
        Controls.Add(label9);
        Controls.Add(checkBoxAuth);
        Controls.Add(textBoxPass);
        Controls.Add(textBoxUser);
        Controls.Add(textBoxPort);
        Controls.Add(textBoxServerName);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AddServerFrm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Add New SMTP Server";
        ThemeName = "Office2013Light";
        Load += AddServerFrm_Load;
        ((ISupportInitialize)radButtonAccept).EndInit();
        ((ISupportInitialize)Main_NumericTimeOut).EndInit();
        ((ISupportInitialize)CB_DropList_SSL).EndInit();
        ((ISupportInitialize)pictureBox1).EndInit();
        ((ISupportInitialize)PictureBoxAd1).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private PictureBox PictureBoxAd1;
}
