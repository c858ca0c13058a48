/*
 * Adds or edits an SMTP server and the delivery service that uses it. On load, edit mode fills the
 * fields from both stored records through _smtpDb. Accept checks the required fields, maps the
 * security drop-down to a SecureSocketOptions value, and then either updates both records by id or
 * creates the delivery service first and links a new server to it. The caller must set IsEditing,
 * ServerId and DeliveryServiceId before the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailKit.Security;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddServerFrm : RadForm
{
    public int UserId;

    public AddServerFrm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// When true, Load reads and Accept updates the records named by ServerId and
    /// DeliveryServiceId; otherwise both ids are ignored.
    /// </summary>
    public bool IsEditing { get; set; }
    public int ServerId { get; set; }
    public int DeliveryServiceId { get; set; }
    /// <summary>
    /// Picks the form height in Load: 665 shows the banner placed at y 522, and 547 cuts it off.
    /// </summary>
    public bool showAds { get; set; }

    public sealed override string Text
    {
        get => base.Text;
        set => base.Text = value;
    }

    /// <summary>
    /// Returns true at the first blank field, after trimming, and shows one message for it; "   "
    /// counts as blank. User and password are not checked.
    /// </summary>
    private bool CheckBoxesIfEmpty()
    {
        if (TxtBxFriendlyName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Delivery Service Friendly Name");
            return true;
        }

        if (textBoxServerName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Server Address/IP");
            return true;
        }

        if (textBoxPort.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Port Number ex: 587,465,25,2525");
            return true;
        }

        if (textBoxFromEmail.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter From Email Address");
            return true;
        }

        if (textBoxFromName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter From Name");
            return true;
        }

        if (textBoxReplyTo.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Reply to Email Address");
            return true;
        }

        return false;
    }

    private void radButtonAccept_Click(object sender, EventArgs e)
    {
        try
        {
            // Returning here leaves the button enabled so the user can fix the field and retry.
            if (CheckBoxesIfEmpty()) return;

            // Disabled while saving; both the success path and the catch block restore it.
            radButtonAccept.Enabled = false;
            radButtonAccept.Text = "...";

            // Indexes follow the designer item order: Auto, None, SSL, Tls, Tls when available.
            // With no selection (index -1) the value stays Auto.
            var selectedSecureValue = SecureSocketOptions.Auto;
            switch (CB_DropList_SSL.SelectedIndex)
            {
                case 0:
                    selectedSecureValue = SecureSocketOptions.Auto;
                    break;
                case 1:
                    selectedSecureValue = SecureSocketOptions.None;
                    break;
                case 2:
                    selectedSecureValue = SecureSocketOptions.SslOnConnect;
                    break;
                case 3:
                    selectedSecureValue = SecureSocketOptions.StartTls;
                    break;
                case 4:
                    selectedSecureValue = SecureSocketOptions.StartTlsWhenAvailable;
                    break;
            }

            if (IsEditing)
            {
                // A non-numeric port such as "abc" makes int.Parse throw FormatException, which
                // the catch block reports.
                _smtpDb.UpdateServer(textBoxServerName.Text, int.Parse(textBoxPort.Text), textBoxUser.Text,
                    textBoxPass.Text, selectedSecureValue, checkBoxAuth.Checked, (int)Main_NumericTimeOut.Value,
                    ServerId);
                _smtpDb.UpdateDeliveryServer(TxtBxFriendlyName.Text, textBoxFromName.Text, textBoxFromEmail.Text,
                    textBoxReplyTo.Text, DeliveryServiceId);


                MessageBox.Show("Good Job! SMTP Server Updated", "SMTP Server", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // The delivery service is created first because AddServer needs its returned id to
                // link the server to it.
                var deliveryServiceId = _smtpDb.AddDeliveryServer(TxtBxFriendlyName.Text, DeliveryServiceType.Smtp,
                    textBoxFromName.Text, textBoxFromEmail.Text, textBoxReplyTo.Text, 0);
                _smtpDb.AddServer(textBoxServerName.Text, int.Parse(textBoxPort.Text), textBoxUser.Text,
                    textBoxPass.Text, selectedSecureValue, checkBoxAuth.Checked, (int)Main_NumericTimeOut.Value,
                    deliveryServiceId);
            }

            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
            Close();
        }
        catch (Exception ex)
        {
            // Logs under code "DS001" and keeps the form open so the input can be corrected.
            _errorLogDb.RecordErrorLogRecord("DS001", ex.Message);
            MessageBox.Show("Error Saving Service, " + ex.Message, "SMTP Service", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
        }
    }

    /// <summary>
    /// Each form owns its own wrappers, and Dispose releases _smtpDb.
    /// </summary>
    private readonly DbWrapperSmtp _smtpDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();

    private void AddServerFrm_Load(object sender, EventArgs e)
    {
        Size = showAds ? new Size(Width, 665) : new Size(Width, 547);

        // New servers default to Auto, which encrypts whenever the server offers it. In edit mode
        // this is replaced by the stored setting.
        CB_DropList_SSL.SelectedIndex = 0;

        if (IsEditing)
        {
            Text = @"Edit SMTP Server";
            var smtpServer = _smtpDb.GetServerById(ServerId);
            var deliveryService = _smtpDb.GetDeliveryServiceById(DeliveryServiceId);
            textBoxServerName.Text = smtpServer.ServerAddress;
            textBoxUser.Text = smtpServer.UserName;
            textBoxPort.Text = smtpServer.PortNumber.ToString();
            // The stored password is decrypted for display; Accept passes the box text back to
            // UpdateServer.
            textBoxPass.Text = _smtpDb.Decrypt_Pass(smtpServer.Password);
            checkBoxAuth.Checked = smtpServer.IsAuth;
            // NumericUpDown throws ArgumentOutOfRangeException for a stored timeout outside 0 to
            // 300.
            Main_NumericTimeOut.Value = smtpServer.TimeOut;
            // A stored value with no matching case keeps index 0, Auto.
            switch (smtpServer.SecureConnection)
            {
                case SecureSocketOptions.Auto:
                    CB_DropList_SSL.SelectedIndex = 0;
                    break;
                case SecureSocketOptions.None:
                    CB_DropList_SSL.SelectedIndex = 1;
                    break;
                case SecureSocketOptions.SslOnConnect:
                    CB_DropList_SSL.SelectedIndex = 2;
                    break;
                case SecureSocketOptions.StartTls:
                    CB_DropList_SSL.SelectedIndex = 3;
                    break;
                case SecureSocketOptions.StartTlsWhenAvailable:
                    CB_DropList_SSL.SelectedIndex = 4;
                    break;
            }

            textBoxFromName.Text = deliveryService.FromName;
            textBoxFromEmail.Text = deliveryService.FromAddress;
            TxtBxFriendlyName.Text = deliveryService.FriendlyName;
            textBoxReplyTo.Text = deliveryService.ReplyTo;
        }
        else
        {
            Text = @"Add New SMTP Server";
        }

        Text = IsEditing ? @"Edit SMTP Server" : @"Add New SMTP Server";
    }

    private void PictureBoxAd1_Click(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start("http://promo.example/ad1");
    }
}
