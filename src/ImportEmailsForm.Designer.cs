using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class ImportEmailsForm
{
    private Label label1;
    private Label label2;
    private TextBox textBoxFilePath;
    private RadButton radButtonBrowse;
    private Label labelStatus;
    private RadButton radButtonImport;
    private OpenFileDialog openFileDialog1;
    private BackgroundWorker backgroundWorkerImport;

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
        label2 = new Label();
        textBoxFilePath = new TextBox();
        radButtonBrowse = new RadButton();
        labelStatus = new Label();
        radButtonImport = new RadButton();
        openFileDialog1 = new OpenFileDialog();
        backgroundWorkerImport = new BackgroundWorker();
        ((ISupportInitialize)radButtonBrowse).BeginInit();
        ((ISupportInitialize)radButtonImport).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // label1
        // 
        label1.Location = new Point(12, 12);
        label1.Name = "label1";
        label1.Size = new Size(396, 34);
        label1.TabIndex = 60;
        label1.Text = "CSV columns: email, first name, last name, website. Only email is required; a header row is skipped.";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(12, 59);
        label2.Name = "label2";
        label2.Size = new Size(52, 15);
        label2.TabIndex = 61;
        label2.Text = "CSV File:";
        // 
        // textBoxFilePath
        // 
        textBoxFilePath.Location = new Point(75, 56);
        textBoxFilePath.Name = "textBoxFilePath";
        textBoxFilePath.ReadOnly = true;
        textBoxFilePath.Size = new Size(250, 20);
        textBoxFilePath.TabIndex = 0;
        textBoxFilePath.Tag = "0";
        // 
        // radButtonBrowse
        // 
        radButtonBrowse.Location = new Point(333, 54);
        radButtonBrowse.Name = "radButtonBrowse";
        radButtonBrowse.Size = new Size(75, 24);
        radButtonBrowse.TabIndex = 1;
        radButtonBrowse.Tag = "1";
        radButtonBrowse.Text = "Browse";
        radButtonBrowse.ThemeName = "Office2013Light";
        radButtonBrowse.Click += radButtonBrowse_Click;
        // 
        // labelStatus
        // 
        labelStatus.Location = new Point(12, 95);
        labelStatus.Name = "labelStatus";
        labelStatus.Size = new Size(396, 20);
        labelStatus.TabIndex = 62;
        // 
        // radButtonImport
        // 
        radButtonImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonImport.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonImport.Location = new Point(289, 130);
        radButtonImport.Name = "radButtonImport";
        radButtonImport.Size = new Size(119, 41);
        radButtonImport.TabIndex = 2;
        radButtonImport.Tag = "2";
        radButtonImport.Text = "Import";
        radButtonImport.ThemeName = "Office2013Light";
        radButtonImport.Click += radButtonImport_Click;
        // 
        // openFileDialog1
        // 
        openFileDialog1.Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";
        openFileDialog1.Title = "Select CSV File";
        // 
        // backgroundWorkerImport
        // 
        backgroundWorkerImport.DoWork += backgroundWorkerImport_DoWork;
        backgroundWorkerImport.RunWorkerCompleted += backgroundWorkerImport_RunWorkerCompleted;
        // 
        // ImportEmailsForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(420, 184);
        Controls.Add(radButtonImport);
        Controls.Add(labelStatus);
        Controls.Add(radButtonBrowse);
        Controls.Add(textBoxFilePath);
        Controls.Add(label2);
        Controls.Add(label1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ImportEmailsForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Import Contacts";
        ThemeName = "Office2013Light";
        FormClosing += ImportEmailsForm_FormClosing;
        ((ISupportInitialize)radButtonBrowse).EndInit();
        ((ISupportInitialize)radButtonImport).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
