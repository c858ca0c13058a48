/*
 * Collects the settings for a SendGrid delivery service, checks that every field is filled, and
 * saves them through the SMTP database wrapper. The caller sets IsEditing, SendGridId and
 * DeliveryServiceId before the form is shown, because Load reads them to prefill the boxes and the
 * Accept click uses them to pick between updating and inserting. An update changes two rows, the
 * SendGrid row and its delivery service row, while an insert creates the delivery service first
 * and then the SendGrid row. The form owns its database wrapper and disposes it with the form.
 */
using System;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender.Forms;

public partial class AddSendGridForm : RadForm
{
    public int UserId;

    public AddSendGridForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Read only in Load and the Accept click, so it must be set before the form is shown.
    /// </summary>
    public bool IsEditing { get; set; }
    public int SendGridId { get; set; }
    public int DeliveryServiceId { get; set; }

    /// <summary>
    /// Returns true when a required field is blank, so true means "stop". Only the first blank
    /// field is reported.
    /// </summary>
    private bool CheckBoxesIfEmpty()
    {
        if (TxtBxFriendlyName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Delivery Service Friendly Name");
            return true;
        }

        if (textBoxFromName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter From Name");
            return true;
        }

        if (textBoxFromEmail.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter From Email Address");
            return true;
        }

        if (textBoxReplyTo.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Reply to Email Address");
            return true;
        }

        if (textBoxApiKey.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter SendGrid API Key");
            return true;
        }

        return false;
    }

    private void radButtonAccept_Click(object sender, EventArgs e)
    {
        try
        {
            // Stops at the first blank field, which the user has already been told about, so
            // nothing is saved.
            if (CheckBoxesIfEmpty()) return;

            // Disables the button while saving, so a second click cannot save the service twice.
            radButtonAccept.Enabled = false;
            radButtonAccept.Text = "...";

            if (IsEditing)
            {
                // Only the API key is trimmed; the other fields are saved exactly as typed, though
                // validation trimmed them.
                _smtpDb.UpdateSendGridService(textBoxApiKey.Text.Trim(), SendGridId);
                _smtpDb.UpdateDeliveryServer(TxtBxFriendlyName.Text, textBoxFromName.Text, textBoxFromEmail.Text,
                    textBoxReplyTo.Text, DeliveryServiceId);

                MessageBox.Show("Good Job! SendGrid Service Updated", "SendGrid Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // The delivery service is inserted first because its returned id links the
                // SendGrid row to it.
                var deliveryServiceId = _smtpDb.AddDeliveryServer(TxtBxFriendlyName.Text, DeliveryServiceType.SendGrid,
                    textBoxFromName.Text, textBoxFromEmail.Text, textBoxReplyTo.Text, 0);
                _smtpDb.AddSendGridService(textBoxApiKey.Text.Trim(), deliveryServiceId);
            }

            // The form only closes after a successful save; on failure it stays open with the
            // values kept so the user can retry.
            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
            Close();
        }
        catch (Exception ex)
        {
            // Logs the error under a fixed code, then restores the button so the user can try
            // again.
            _errorLogDb.RecordErrorLogRecord("DS006", ex.Message);
            MessageBox.Show("Error Saving Service, " + ex.Message, "SendGrid Service", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
        }
    }

    private readonly DbWrapperSmtp _smtpDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();

    private void AddSendGridForm_Load(object sender, EventArgs e)
    {
        // In add mode the fields stay blank, so nothing needs loading.
        if (!IsEditing)
        {
            Text = @"Add New SendGrid Service";
            return;
        }

        Text = @"Edit SendGrid Service";
        label1.Text = @"Edit SendGrid";
        var sendGridService = _smtpDb.GetSendGridServiceById(SendGridId);
        var deliveryService = _smtpDb.GetDeliveryServiceById(DeliveryServiceId);
        textBoxApiKey.Text = sendGridService.ApiKey;
        TxtBxFriendlyName.Text = deliveryService.FriendlyName;
        textBoxFromName.Text = deliveryService.FromName;
        textBoxFromEmail.Text = deliveryService.FromAddress;
        textBoxReplyTo.Text = deliveryService.ReplyTo;
    }
}
