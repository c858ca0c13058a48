using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class EditContactFrm
{
    private Label label1;
    private Label label2;
    private TextBox textBoxEmail;
    private Label label3;
    private TextBox textBoxFirstName;
    private Label label4;
    private TextBox textBoxLastName;
    private Label label5;
    private TextBox textBoxWebsite;
    private CheckBox checkBoxBlocked;
    private CheckBox checkBoxSubscribed;
    private RadButton radButtonAccept;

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
        textBoxEmail = new TextBox();
        label3 = new Label();
        textBoxFirstName = new TextBox();
        label4 = new Label();
        textBoxLastName = new TextBox();
        label5 = new Label();
        textBoxWebsite = new TextBox();
        checkBoxBlocked = new CheckBox();
        checkBoxSubscribed = new CheckBox();
        radButtonAccept = new RadButton();
        ((ISupportInitialize)radButtonAccept).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Segoe UI", 16F);
        label1.Location = new Point(12, 12);
        label1.Name = "label1";
        label1.Size = new Size(136, 30);
        label1.TabIndex = 70;
        label1.Text = "New Contact";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(12, 63);
        label2.Name = "label2";
        label2.Size = new Size(39, 15);
        label2.TabIndex = 60;
        label2.Text = "Email: ";
        // 
        // textBoxEmail
        // 
        textBoxEmail.Location = new Point(115, 60);
        textBoxEmail.Name = "textBoxEmail";
        textBoxEmail.Size = new Size(220, 20);
        textBoxEmail.TabIndex = 0;
        textBoxEmail.Tag = "0";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new Point(12, 99);
        label3.Name = "label3";
        label3.Size = new Size(70, 15);
        label3.TabIndex = 61;
        label3.Text = "First Name: ";
        // 
        // textBoxFirstName
        // 
        textBoxFirstName.Location = new Point(115, 96);
        textBoxFirstName.Name = "textBoxFirstName";
        textBoxFirstName.Size = new Size(220, 20);
        textBoxFirstName.TabIndex = 1;
        textBoxFirstName.Tag = "1";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new Point(12, 135);
        label4.Name = "label4";
        label4.Size = new Size(69, 15);
        label4.TabIndex = 62;
        label4.Text = "Last Name: ";
        // 
        // textBoxLastName
        // 
        textBoxLastName.Location = new Point(115, 132);
        textBoxLastName.Name = "textBoxLastName";
        textBoxLastName.Size = new Size(220, 20);
        textBoxLastName.TabIndex = 2;
        textBoxLastName.Tag = "2";
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new Point(12, 171);
        label5.Name = "label5";
        label5.Size = new Size(55, 15);
        label5.TabIndex = 63;
        label5.Text = "Website: ";
        // 
        // textBoxWebsite
        // 
        textBoxWebsite.Location = new Point(115, 168);
        textBoxWebsite.Name = "textBoxWebsite";
        textBoxWebsite.Size = new Size(220, 20);
        textBoxWebsite.TabIndex = 3;
        textBoxWebsite.Tag = "3";
        // 
        // checkBoxBlocked
        // 
        checkBoxBlocked.AutoSize = true;
        checkBoxBlocked.Location = new Point(115, 204);
        checkBoxBlocked.Name = "checkBoxBlocked";
        checkBoxBlocked.Size = new Size(68, 19);
        checkBoxBlocked.TabIndex = 4;
        checkBoxBlocked.Text = "Blocked";
        checkBoxBlocked.UseVisualStyleBackColor = true;
        // 
        // checkBoxSubscribed
        // 
        checkBoxSubscribed.AutoSize = true;
        checkBoxSubscribed.Location = new Point(215, 204);
        checkBoxSubscribed.Name = "checkBoxSubscribed";
        checkBoxSubscribed.Size = new Size(84, 19);
        checkBoxSubscribed.TabIndex = 5;
        checkBoxSubscribed.Text = "Subscribed";
        checkBoxSubscribed.UseVisualStyleBackColor = true;
        // 
        // radButtonAccept
        // 
        radButtonAccept.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        radButtonAccept.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        radButtonAccept.Image = Properties.Resources.emailnotbad;
        radButtonAccept.Location = new Point(215, 240);
        radButtonAccept.Name = "radButtonAccept";
        radButtonAccept.Size = new Size(119, 41);
        radButtonAccept.TabIndex = 6;
        radButtonAccept.Tag = "6";
        radButtonAccept.Text = "Save";
        radButtonAccept.TextImageRelation = TextImageRelation.TextBeforeImage;
        radButtonAccept.ThemeName = "Office2013Light";
        radButtonAccept.Click += radButtonAccept_Click;
        // 
        // EditContactFrm
        // 
        AcceptButton = radButtonAccept;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 294);
        Controls.Add(radButtonAccept);
        Controls.Add(checkBoxSubscribed);
        Controls.Add(checkBoxBlocked);
        Controls.Add(textBoxWebsite);
        Controls.Add(label5);
        Controls.Add(textBoxLastName);
        Controls.Add(label4);
        Controls.Add(textBoxFirstName);
        Controls.Add(label3);
        Controls.Add(textBoxEmail);
        Controls.Add(label2);
        Controls.Add(label1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "EditContactFrm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Add New Contact";
        ThemeName = "Office2013Light";
        Load += EditContactFrm_Load;
        ((ISupportInitialize)radButtonAccept).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
