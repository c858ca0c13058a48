/*
 * Collects the settings for an Amazon SES delivery service and either saves them as a new pair of
 * records or updates an existing pair. The caller sets IsEditing, SesId and DeliveryServiceId
 * before showing the form. The Load handler then fills the boxes from the two stored records, and
 * the Accept click validates the input, writes both records through one DbWrapperSmtp and closes
 * the form. The SES record holds the keys and region, while the delivery service record holds the
 * friendly name and sender addresses. A failure while saving is logged under code DS002 and leaves
 * the form open so the user can try again.
 */
using System;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class AddAmazonSesForm : RadForm
{
    public int UserId;

    public AddAmazonSesForm()
    {
        InitializeComponent();
    }

    public bool IsEditing { get; set; }
    /// <summary>
    /// Read only when IsEditing is true, to load and update the SES record; a new service is linked
    /// through the id returned for its delivery service instead.
    /// </summary>
    public int SesId { get; set; }
    /// <summary>
    /// Id of the delivery service record paired with SesId; when editing, both ids must belong to
    /// the same service or the two updates change unrelated records.
    /// </summary>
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

        if (textBoxAccessKey.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Amazon SES Access Key");
            return true;
        }

        if (textBoxSecret.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Amazon SES Secret Key");
            return true;
        }

        return false;
    }

    private void radButtonAccept_Click(object sender, EventArgs e)
    {
        try
        {
            // Validation runs before the button is disabled, so a blank field returns with the
            // button still usable and the reset below isn't needed.
            if (CheckBoxesIfEmpty()) return;

            // The button is also the form's AcceptButton, so disabling it blocks both a second
            // click and Enter from starting another save.
            radButtonAccept.Enabled = false;
            radButtonAccept.Text = "...";

            // The index is stored as the Region value: 0 us-west-2, 1 us-east-1, 2 us-west-1, the
            // mapping AmazonSesWrapper reads. Nothing selected (-1) stores 0.
            var region = CB_DropList_Region.SelectedIndex < 0 ? 0 : CB_DropList_Region.SelectedIndex;

            if (IsEditing)
            {
                // The keys are trimmed before they are stored, while the name and address fields
                // are stored as typed; validation trims only to test for blanks.
                _smtpDb.UpdateSesService(textBoxAccessKey.Text.Trim(), textBoxSecret.Text.Trim(), region, SesId);
                _smtpDb.UpdateDeliveryServer(TxtBxFriendlyName.Text, textBoxFromName.Text, textBoxFromEmail.Text,
                    textBoxReplyTo.Text, DeliveryServiceId);

                MessageBox.Show("Good Job! Amazon SES Service Updated", "Amazon SES Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // The delivery service is inserted first because its returned id links the SES row
                // to it.
                var deliveryServiceId = _smtpDb.AddDeliveryServer(TxtBxFriendlyName.Text, DeliveryServiceType.AmazonSes,
                    textBoxFromName.Text, textBoxFromEmail.Text, textBoxReplyTo.Text, 0);
                _smtpDb.AddSesService(textBoxAccessKey.Text.Trim(), textBoxSecret.Text.Trim(), region, deliveryServiceId);
            }

            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Accept";
            // Close is reached only after every write has returned; if a write throws, the catch
            // keeps the form open with the entered values intact.
            Close();
        }
        catch (Exception ex)
        {
            _errorLogDb.RecordErrorLogRecord("DS002", ex.Message);
            MessageBox.Show("Error Saving Service, " + ex.Message, "Amazon SES Service", MessageBoxButtons.OK,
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

    private void AddAmazonSesForm_Load(object sender, EventArgs e)
    {
        // Selecting item 0 first gives a new service a default region; the edit path below
        // overwrites this selection.
        CB_DropList_Region.SelectedIndex = 0;

        if (!IsEditing)
        {
            Text = @"Add New Amazon SES Service";
            return;
        }

        Text = @"Edit Amazon SES Service";
        label1.Text = @"Edit Amazon SES";
        // The two records are looked up separately and are matched only by the ids the caller
        // passed in.
        var sesService = _smtpDb.GetSesServiceById(SesId);
        var deliveryService = _smtpDb.GetDeliveryServiceById(DeliveryServiceId);
        textBoxAccessKey.Text = sesService.ApiKey;
        textBoxSecret.Text = sesService.ApiSecret;
        // A stored value outside 0..2 is sent through us-west-2 by AmazonSesWrapper, so it is
        // shown as item 0.
        CB_DropList_Region.SelectedIndex = sesService.Region is >= 0 and <= 2 ? sesService.Region : 0;
        TxtBxFriendlyName.Text = deliveryService.FriendlyName;
        textBoxFromName.Text = deliveryService.FromName;
        textBoxFromEmail.Text = deliveryService.FromAddress;
        textBoxReplyTo.Text = deliveryService.ReplyTo;
    }
}
