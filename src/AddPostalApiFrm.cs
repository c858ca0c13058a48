/*
 * Collects a Postal server address and API key together with sender details, and saves them as a
 * new delivery service or updates an existing one. The caller sets IsEditing, PostalId,
 * DeliveryServiceId and showAds before showing the form. Load sizes the window and, when editing,
 * fills the boxes from the stored Postal and delivery service records. Accept validates the input,
 * normalizes the address, writes both records through one DbWrapperSmtp and closes the form. Any
 * exception is logged under DS007 and keeps the form open. A clickable banner below the button is
 * shown only when showAds is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddPostalApiFrm : RadForm
{
    public int UserId;

    public AddPostalApiFrm()
    {
        InitializeComponent();
    }

    public bool IsEditing { get; set; }
    /// <summary>
    /// Used only in edit mode; a new service is linked through the id returned for its delivery
    /// service instead.
    /// </summary>
    public int PostalId { get; set; }
    public int DeliveryServiceId { get; set; }
    /// <summary>
    /// Read once, in Load, so changing it after the form has been shown does not change the window
    /// height.
    /// </summary>
    public bool showAds { get; set; }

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

        // The designer fills this box with a scheme prefix, so this check fires only if the user
        // clears the box completely.
        if (textBoxServerAddress.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Postal Server Address ex: https://postal.example.com");
            return true;
        }

        if (textBoxApiKey.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Postal API Key");
            return true;
        }

        return false;
    }

    private void radButtonAccept_Click(object sender, EventArgs e)
    {
        try
        {
            if (CheckBoxesIfEmpty()) return;

            // The button is also the form's AcceptButton, so disabling it blocks both a second
            // click and Enter from starting another save.
            radButtonAccept.Enabled = false;
            radButtonAccept.Text = "...";

            // A trailing slash would double the one PostalWrapper puts before the API path.
            var address = textBoxServerAddress.Text.Trim().TrimEnd('/');

            if (IsEditing)
            {
                // Both branches save the normalized address: surrounding spaces are trimmed first,
                // so a slash that was followed by a space is also removed, and a value ending in
                // two slashes loses both.
                _smtpDb.UpdatePostalService(textBoxApiKey.Text.Trim(), address, PostalId);
                _smtpDb.UpdateDeliveryServer(TxtBxFriendlyName.Text, textBoxFromName.Text, textBoxFromEmail.Text,
                    textBoxReplyTo.Text, DeliveryServiceId);

                MessageBox.Show("Good Job! Postal Service Updated", "Postal Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // The delivery service is inserted first because its returned id links the Postal
                // row to it.
                var deliveryServiceId = _smtpDb.AddDeliveryServer(TxtBxFriendlyName.Text, DeliveryServiceType.Postal,
                    textBoxFromName.Text, textBoxFromEmail.Text, textBoxReplyTo.Text, 0);
                _smtpDb.AddPostalService(textBoxApiKey.Text.Trim(), address, deliveryServiceId);
            }

            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
            // Close is reached only after every write has returned; if a write throws, the catch
            // keeps the entered values on screen.
            Close();
        }
        catch (Exception ex)
        {
            _errorLogDb.RecordErrorLogRecord("DS007", ex.Message);
            MessageBox.Show("Error Saving Service, " + ex.Message, "Postal Service", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            // This reset is needed because the one on the success path is skipped when a write
            // throws.
            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
        }
    }

    /// <summary>
    /// One instance serves every load and save this form makes and is disposed together with the
    /// form in Dispose.
    /// </summary>
    private readonly DbWrapperSmtp _smtpDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();

    private void AddPostalApiFrm_Load(object sender, EventArgs e)
    {
        // The banner sits at y 374 with height 100, so it only fits inside the taller client
        // height.
        ClientSize = showAds ? new Size(ClientSize.Width, 486) : new Size(ClientSize.Width, 374);

        if (!IsEditing)
        {
            Text = @"Add New Postal Service";
            return;
        }

        Text = @"Edit Postal Service";
        label1.Text = @"Edit Postal API";
        // The two records are looked up separately and are matched only by the ids the caller
        // passed in.
        var postalService = _smtpDb.GetPostalServiceById(PostalId);
        var deliveryService = _smtpDb.GetDeliveryServiceById(DeliveryServiceId);
        textBoxServerAddress.Text = postalService.Address;
        textBoxApiKey.Text = postalService.ApiKey;
        TxtBxFriendlyName.Text = deliveryService.FriendlyName;
        textBoxFromName.Text = deliveryService.FromName;
        textBoxFromEmail.Text = deliveryService.FromAddress;
        textBoxReplyTo.Text = deliveryService.ReplyTo;
    }

    private void PictureBoxAd1_Click(object sender, EventArgs e)
    {
        // Clicking the banner passes its target to Process.Start; the form itself stays open.
        System.Diagnostics.Process.Start("http://promo.example/ad1");
    }
}
