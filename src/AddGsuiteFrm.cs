/*
 * Collects the settings for a Google mail delivery service, gets an OAuth access token from Google
 * and saves everything through the SMTP database wrapper. The caller sets IsEditing, GsuiteId,
 * DeliveryServiceId and showAds before showing the form, because the Load handler reads them to
 * size the window and, when editing, to fill the boxes from the stored records. Authenticate runs
 * Google's authorization flow and puts the access token into the read-only token box. Accept needs
 * that token, then either updates the two existing records or creates a delivery server and links
 * a new Gsuite record to its returned id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SuperEmailSender.Properties;
using Telerik.WinControls.UI;
using SuperEmailSender.DB;
using System.Threading;
using System.Diagnostics;
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using MailKit.Net.Smtp;
using System.Net.Http;

namespace SuperEmailSender
{
    public partial class AddGsuiteFrm : RadForm
    {
        /// <summary>
        /// Used only by the Accept handler's catch block to record save failures.
        /// </summary>
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();
        private readonly DbWrapperSmtp _smtpDb = new DbWrapperSmtp();

        /// <summary>
        /// Read by both Load and Accept, so it has to be set before the form is shown; when true,
        /// GsuiteId and DeliveryServiceId select the records to load and overwrite.
        /// </summary>
        public bool IsEditing { get; set; }
        public int GsuiteId { get; set; }
        public int UserId = 0;
        public int DeliveryServiceId { get; set; }
        /// <summary>
        /// When false, Load gives the window a shorter height, which cuts off the ad banner placed
        /// below the Accept button.
        /// </summary>
        public bool showAds { get; set; }

        public AddGsuiteFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true if any required field is blank after trimming, and shows a message for the
        /// first blank one only, checking in this order: from email, from name, friendly name,
        /// reply-to. Client ID and secret are not checked here.
        /// </summary>
        private bool CheckBoxesIfEmpty()
        {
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

            if (TxtBxFriendlyName.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please Enter Delivery Service Name");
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
            if (CheckBoxesIfEmpty()) return;
            // The token box is read-only, so the only way to fill it is a successful Authenticate,
            // or loading an existing record when editing.
            if (textBoxToken.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please Authenticate Your Google Account and Get a Token Before Saving Your Delivery Service", "Add Google Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            // Disabling the button blocks repeat clicks during the save. Both the success path and
            // the catch block restore it.
            radButtonAccept.Enabled = false;
            radButtonAccept.Text = "...";

            try
            {
                if (IsEditing) //Update
                {
                    _smtpDb.UpdateGsuiteService(TxtBxSecret.Text, textBoxClientID.Text, GsuiteId,
                        textBoxToken.Text);
                    _smtpDb.UpdateDeliveryServer(TxtBxFriendlyName.Text,
                        textBoxFromName.Text, textBoxFromEmail.Text, textBoxReplyTo.Text, DeliveryServiceId);
                    MessageBox.Show("Good Job! Gsuite/Gmail Service Updated", "Gsuite/Gmail Service", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else // Add new service
                {
                    // The delivery server is created first because its returned id is the key the
                    // Gsuite record is stored under. Unlike the update branch, no confirmation
                    // message is shown here.
                    int deliveryServiceId = _smtpDb.AddDeliveryServer(TxtBxFriendlyName.Text,
                        DeliveryServiceType.Gmail, textBoxFromName.Text, textBoxFromEmail.Text,
                        textBoxReplyTo.Text, 0);
                    _smtpDb.AddGsuiteService(TxtBxSecret.Text, textBoxClientID.Text, deliveryServiceId,
                        textBoxToken.Text);
                }
                radButtonAccept.Enabled = true;
                radButtonAccept.Text = "Accept";
                Close();
            }
            catch (Exception ex)
            {
                // The form stays open after a failure, so the user can correct the input and press
                // Accept again.
                _errorLogDb.RecordErrorLogRecord("DS003", ex.Message);
                MessageBox.Show("Error Saving Service, " + ex.Message, "Gsuite/Gmail Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                radButtonAccept.Enabled = true;
                radButtonAccept.Text = "Accept";
            }
        }

        private void AddGsuiteFrm_Load(object sender, EventArgs e)
        {
            if (showAds)
                Size = new Size(Width, 667);
            else
                Size = new Size(Width, 539);
            if (IsEditing)
            {
                Text = "Edit Gsuite/Gmail Service";
                DbWrapperSmtp.GsuiteService gsuiteService = _smtpDb.GetGsuiteServiceById(GsuiteId);
                DeliveryService deliveryService = _smtpDb.GetDeliveryServiceById(DeliveryServiceId);
                textBoxClientID.Text = gsuiteService.ClientId;
                TxtBxSecret.Text = gsuiteService.Secret;
                textBoxToken.Text = gsuiteService.Token;
                textBoxFromName.Text = deliveryService.FromName;
                textBoxFromEmail.Text = deliveryService.FromAddress;
                TxtBxFriendlyName.Text = deliveryService.FriendlyName;
                textBoxReplyTo.Text = deliveryService.ReplyTo;
                textBoxToken.Text = gsuiteService.Token;
            }
            else
            {
                Text = "Add New Gsuite/Gmail Service";
            }
            // This line sets the final title and replaces the one set in the branch above.
            Text = IsEditing ? "Edit  Gsuite/Gmail Service" : "Add New  Gsuite/Gmail Service";
        }

        private async void radButtonAuthenticateGoogle_Click(object sender, EventArgs e)
        {
            try
            {
                // Addresses ending in "@gmail.com" are rejected before anything is disabled, so
                // the panel stays usable after this early return.
                if (textBoxFromEmail.Text.ToLower().Trim().EndsWith("@gmail.com"))
                {
                    MessageBox.Show("Please Use a Google Business Email, This Feature Doesn't Work With Free Gmail Accounts", "Add Google Service", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                // The inputs are locked while the awaited sign-in runs so they can't change
                // mid-flow. Both the normal path and the catch block unlock them.
                panel1.Enabled = false;
                ClientSecrets secrets = new ClientSecrets()
                {
                    ClientId = textBoxClientID.Text,
                    ClientSecret = TxtBxSecret.Text
                };
                // The from address is the key FileDataStore uses for the stored grant. A later
                // call with the same address reuses that grant instead of prompting again. With
                // false as the second argument, the store folder goes under the user's application
                // data folder.
                UserCredential googleCredentials = await GoogleWebAuthorizationBroker.AuthorizeAsync(
                    secrets,
                    new[] { GmailService.Scope.MailGoogleCom },
                     textBoxFromEmail.Text,
                    CancellationToken.None,
                    new FileDataStore("Auth.Api.Store", false));
                // A stored grant whose access token has expired is refreshed first.
                if (!googleCredentials.Token.IsExpired(Google.Apis.Util.SystemClock.Default) || await googleCredentials.RefreshTokenAsync(CancellationToken.None))
                {
                    // Only the access token is copied into the box and later saved. The refresh
                    // token stays in the file store.
                    textBoxToken.Text = googleCredentials.Token.AccessToken;
                }
                else
                {
                    MessageBox.Show("Error Authenticating, please check your input", "Gsuite/Gmail Service", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                panel1.Enabled = true;
            }
            catch (Exception ex)
            {
                panel1.Enabled = true;
                MessageBox.Show("Error Authenticating, " + ex.Message, "Gsuite/Gmail Service", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void linkLabelTutorial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://links.example/google-tutorial");
        }

        private void PictureBoxAd1_Click(object sender, EventArgs e)
        {
            Process.Start("http://links.example/ad1");
        }
    }
}
