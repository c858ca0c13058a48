using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class CreateListUndeliveredFrm
{
    private Label label1;
    private Label labelCampaignName;
    private Label label2;
    private TextBox textBoxListName;
    private Label label3;
    private Label labelStatus;
    private RadButton radButtonCreate;
    private BackgroundWorker backgroundWorkerCreate;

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
        }

        base.Dispose(disposing);
    }

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        label1 = new Label();
        labelCampaignName = new Label();
        label2 = new Label();
        textBoxListName = new TextBox();
        label3 = new Label();
        labelStatus = new Label();
        radButtonCreate = new RadButton();
        backgroundWorkerCreate = new BackgroundWorker();
        ((ISupportInitialize)radButtonCreate).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point(12, 15);
        label1.Name = "label1";
        label1.Size = new Size(62, 15);
        label1.TabIndex = 60;
        label1.Text = "Campaign:";
        // 
        // labelCampaignName
        // 
        labelCampaignName.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        labelCampaignName.Location = new Point(115, 15);
        labelCampaignName.Name = "labelCampaignName";
        labelCampaignName.Size = new Size(220, 15);
        labelCampaignName.TabIndex = 61;
        labelCampaignName.Text = "-";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(12, 49);
        label2.Name = "label2";
        label2.Size = new Size(88, 15);
        label2.TabIndex = 62;
        label2.Text = "New List Name:";
        // 
        // textBoxListName
        // 
        textBoxListName.Location = new Point(115, 46);
        textBoxListName.Name = "textBoxListName";
        textBoxListName.Size = new Size(220, 20);
        textBoxListName.TabIndex = 0;
        textBoxListName.Tag = "0";
        // 
        // label3
        // 
        label3.Location = new Point(12, 78);
        label3.Name = "label3";
        label3.Size = new Size(323, 30);
        label3.TabIndex = 63;
        label3.Text = "Contacts of the campaign's list it did not send to.";
        // 
        // labelStatus
        // 
        labelStatus.Location = new Point(12, 116);
        labelStatus.Name = "labelStatus";
        labelStatus.Size = new Size(190, 20);
        labelStatus.TabIndex = 64;
        // 
        // radButtonCreate
        // 
        radButtonCreate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonCreate.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonCreate.Location = new Point(215, 112);
        radButtonCreate.Name = "radButtonCreate";
        radButtonCreate.Size = new Size(119, 41);
        radButtonCreate.TabIndex = 1;
        radButtonCreate.Tag = "1";
        radButtonCreate.Text = "Create";
        radButtonCreate.ThemeName = "Office2013Light";
        radButtonCreate.Click += radButtonCreate_Click;
        // 
        // backgroundWorkerCreate
        // 
        backgroundWorkerCreate.DoWork += backgroundWorkerCreate_DoWork;
        backgroundWorkerCreate.RunWorkerCompleted += backgroundWorkerCreate_RunWorkerCompleted;
        // 
        // CreateListUndeliveredFrm
        // 
        AcceptButton = radButtonCreate;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 166);
        Controls.Add(radButtonCreate);
        Controls.Add(labelStatus);
        Controls.Add(label3);
        Controls.Add(textBoxListName);
        Controls.Add(label2);
        Controls.Add(labelCampaignName);
        Controls.Add(label1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "CreateListUndeliveredFrm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "New List From Undelivered";
        ThemeName = "Office2013Light";
        Load += CreateListUndeliveredFrm_Load;
        FormClosing += CreateListUndeliveredFrm_FormClosing;
        ((ISupportInitialize)radButtonCreate).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
