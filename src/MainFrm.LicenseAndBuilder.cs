/*
 * Adjusts the main window for license state and ad display, clears files left by deleted campaigns
 * and lists, and handles the test-email and create-campaign buttons. ShowAds and RemoveAds set the
 * same controls to two fixed layouts, and DisableEnablePagesNoLicenseEntered switches tabs and
 * settings groups on or off. CheckIfLicenseEntered reads only local settings, while
 * AuthenticateUser asks a licensing server and returns its raw reply. The test email follows a
 * fixed order: the click handler checks the selection and locks its controls, the background
 * worker sends through the chosen delivery service, and the completion handler unlocks the
 * controls again.
 */
using LiteDB;
using SpiceLogic.WinHTMLEditor.WinForm;
using SuperEmailSender.DB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Newtonsoft.Json;
using static SuperEmailSender.DB.DbWrapperCampaignLogs;

namespace SuperEmailSender
{
    public partial class MainFrm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Makes each ad picture visible and narrows or shortens the control beside it to leave
        /// room. Each value pairs with one in RemoveAds, so a layout change must be made in both
        /// methods. For example, the campaign list is 945 wide here and 1115 without ads, a
        /// difference of 170.
        /// </summary>
        private void ShowAds()
        {
            // Every change goes through _helpers.InvokeIfRequired with the control it touches, so
            // this method uses the same call pattern whichever thread calls it.
            _helpers.InvokeIfRequired(this.CB_picAd, () => this.CB_picAd.Visible = true);
            _helpers.InvokeIfRequired(this.CB_List_SmtpServices, () => this.CB_List_SmtpServices.Height = 155);

            _helpers.InvokeIfRequired(this.CP_PicAd, () => this.CP_PicAd.Visible = true);
            _helpers.InvokeIfRequired(this.CP_List_Campaings, () => this.CP_List_Campaings.Width = 945);
            // Only X changes and the current Y is kept, so the loading panel moves left by 172
            // (927 to 755) along with the narrower list.
            _helpers.InvokeIfRequired(this.CP_Panel_Loading, () => this.CP_Panel_Loading.Location = new System.Drawing.Point(755, this.CP_Panel_Loading.Location.Y));

            _helpers.InvokeIfRequired(this.LM_picAd, () => this.LM_picAd.Visible = true);
            _helpers.InvokeIfRequired(this.LM_GridView_Emails, () => this.LM_GridView_Emails.Width = 958);
            _helpers.InvokeIfRequired(this.LM_GroupBox_ContactManage, () => this.LM_GroupBox_ContactManage.Width = 958);
            // Moves the loading picture from X 1057 to 885, keeping its Y, so it follows the
            // grid's right edge when the grid shrinks.
            _helpers.InvokeIfRequired(this.LM_PicBx_Loading, () => this.LM_PicBx_Loading.Location = new System.Drawing.Point(885, this.LM_PicBx_Loading.Location.Y));

            _helpers.InvokeIfRequired(this.TP_picAd, () => this.TP_picAd.Visible = true);
            _helpers.InvokeIfRequired(this.TP_TxtBx_SubjectLine, () => this.TP_TxtBx_SubjectLine.Width = 585);
            _helpers.InvokeIfRequired(this.TP_WinEditor_TemplateEditor, () => this.TP_WinEditor_TemplateEditor.Width = 660);

            _helpers.InvokeIfRequired(this.DS_picAd, () => this.DS_picAd.Visible = true);
            _helpers.InvokeIfRequired(this.radListViewSMTPs, () => this.radListViewSMTPs.Width = 955);

            _helpers.InvokeIfRequired(this.TR_PicAd, () => this.TR_PicAd.Visible = true);
        }
        /// <summary>
        /// Reverses ShowAds. It hides each ad picture and gives the space back to the neighbouring
        /// control, using the full-size values that ShowAds replaces.
        /// </summary>
        private void RemoveAds()
        {
            _helpers.InvokeIfRequired(this.CB_picAd, () => this.CB_picAd.Visible = false);
            _helpers.InvokeIfRequired(this.CB_List_SmtpServices, () => this.CB_List_SmtpServices.Height = 260);

            _helpers.InvokeIfRequired(this.CP_PicAd, () => this.CP_PicAd.Visible = false);
            _helpers.InvokeIfRequired(this.CP_List_Campaings, () => this.CP_List_Campaings.Width = 1115);
            _helpers.InvokeIfRequired(this.CP_Panel_Loading, () => this.CP_Panel_Loading.Location = new System.Drawing.Point(927, this.CP_Panel_Loading.Location.Y));

            _helpers.InvokeIfRequired(this.LM_picAd, () => this.LM_picAd.Visible = false);
            _helpers.InvokeIfRequired(this.LM_GridView_Emails, () => this.LM_GridView_Emails.Width = 1125);
            _helpers.InvokeIfRequired(this.LM_GroupBox_ContactManage, () => this.LM_GroupBox_ContactManage.Width = 1129);
            _helpers.InvokeIfRequired(this.LM_PicBx_Loading, () => this.LM_PicBx_Loading.Location = new System.Drawing.Point(1057, this.LM_PicBx_Loading.Location.Y));

            _helpers.InvokeIfRequired(this.TP_picAd, () => this.TP_picAd.Visible = false);
            _helpers.InvokeIfRequired(this.TP_TxtBx_SubjectLine, () => this.TP_TxtBx_SubjectLine.Width = 752);
            _helpers.InvokeIfRequired(this.TP_WinEditor_TemplateEditor, () => this.TP_WinEditor_TemplateEditor.Width = 827);

            _helpers.InvokeIfRequired(this.DS_picAd, () => this.DS_picAd.Visible = false);
            _helpers.InvokeIfRequired(this.radListViewSMTPs, () => this.radListViewSMTPs.Width = 1126);

            _helpers.InvokeIfRequired(this.TR_PicAd, () => this.TR_PicAd.Visible = false);
        }
        /// <summary>
        /// Sets the Enabled state of all eight tabs and three settings groups to state. It then
        /// colours the license status box and picks the page to show: the settings page when
        /// locked, the CB page when unlocked. When isFree is true the TR tab is disabled whatever
        /// state is.
        /// </summary>
        private void DisableEnablePagesNoLicenseEntered(bool state, bool isFree)
        {
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageCB.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageCP.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageLM.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageDS.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageTP.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageSL.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageST.Enabled = state);
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageTR.Enabled = state);

            // Only these three groups inside the ST page are switched, so any other controls on
            // that page keep their current Enabled state.
            _helpers.InvokeIfRequired(this.ST_Grp_Application, () => this.ST_Grp_Application.Enabled = state);
            _helpers.InvokeIfRequired(this.ST_Grp_ListManager, () => this.ST_Grp_ListManager.Enabled = state);
            _helpers.InvokeIfRequired(this.ST_Grp_MultiThread, () => this.ST_Grp_MultiThread.Enabled = state);

            // When state is false the license status box turns pink and the settings page is
            // selected. When state is true it turns green and the CB page is selected.
            if (!state)
            {
                _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = System.Drawing.Color.LightPink);
                _helpers.InvokeIfRequired(this, () => this.radPageViewMain.SelectedPage = radPageViewMain.Pages["radPageViewPageST"]);
            }
            else
            {
                _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = System.Drawing.Color.LightGreen);
                _helpers.InvokeIfRequired(this, () => this.radPageViewMain.SelectedPage = radPageViewMain.Pages["radPageViewPageCB"]);
            }

            // This must come after the loop of Enabled lines above, because setting
            // radPageViewPageTR.Enabled there would otherwise overwrite this value. For example,
            // with state true and isFree true, TR is enabled and then disabled here.
            if (isFree)
                _helpers.InvokeIfRequired(this, () => this.radPageViewPageTR.Enabled = false);
        }
        /// <summary>
        /// Checks only that both stored values are present. It does not check them against the
        /// server, which is what AuthenticateUser does.
        /// </summary>
        private bool CheckIfLicenseEntered()
        {
            // Values are trimmed first, so a value made only of spaces counts as missing.
            if (Properties.Settings.Default.UserEmail.Trim().Length == 0 ||
                Properties.Settings.Default.UserKey.Trim().Length == 0)
                return false;

            return true;
        }
        public string Encode(string s)
        {
            // Turns the string into UTF-8 bytes and then Base64 text. For example, "ab" becomes
            // bytes 0x61 0x62, which encode to "YWI=".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }
        /// <summary>
        /// Sends a GET request with the email, key and version in the query string and returns the
        /// response body as it is. Every failure is turned into the string "ERROR", so a caller
        /// cannot tell a network failure from a server that replies "ERROR".
        /// </summary>
        private static string AuthenticateUser(string email, string key, double currentVersion)
        {
            // The three values are concatenated into the URL as they are, with no encoding step in
            // this method.
            var url = "https://licensing.example/Users/AuthUser?email=" + email + "&appKey=" + key + "&appVersion=" + currentVersion;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                // The timeout is in milliseconds, so the request waits at most 10 seconds before
                // throwing, and that exception turns into "ERROR".
                request.Timeout = 10000;
                request.Method = "GET";

                // Lets the response be sent compressed with gzip or deflate, and the stream read
                // below is already decompressed.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                // If there is no response stream, the InvalidOperationException below is caught as
                // well, so the method returns "ERROR" in that case too.
                using (var httpResponse = (HttpWebResponse)request.GetResponse())
                using (var stream = httpResponse.GetResponseStream())
                using (var reader = new StreamReader(stream ?? throw new InvalidOperationException()))
                {
                    var response = reader.ReadToEnd();
                    return response;
                }
            }
            catch (Exception e)
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// For each campaign record marked as deleted, removes the campaign's main data file and
        /// its per-thread files, then removes the record. If a File.Delete throws, the loop stops
        /// before RemoveDeletedCampaignRecord, so that record stays in the deleted list.
        /// </summary>
        private void CleanCampaignFiles()
        {
            // Read at once: the loop removes records while it walks them.
            var campaignRecords = _campaignsLogDb.GetDeletedRecords().ToList();
            foreach (var deletedCampaignLog in campaignRecords)
            {
                // The main file's name is just the campaign id, inside data\campaigns under the
                // startup folder.
                var filePath = Application.StartupPath + "\\data\\campaigns\\" + deletedCampaignLog.CampaignId;
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                    // LiteDB 5 keeps a file's newest pages in "<file>-log", which a later file of
                    // the same name would read back, so it goes with the file.
                    System.IO.File.Delete(filePath + "-log");
                }

                // Each thread has its own files, numbered from 0 to ThreadsCount - 1. For example,
                // campaign 7 with ThreadsCount 2 gives 7_0_LOG, 7_0_SENT, 7_1_LOG and 7_1_SENT.
                // With ThreadsCount 0 no per-thread files are looked for.
                for (var i = 0; i < deletedCampaignLog.ThreadsCount; i++)
                {
                    // Thread files are checked even when the main file is already gone, so a
                    // campaign whose main file was removed earlier still has its per-thread files
                    // cleared.
                    var logFilePath = Application.StartupPath + "\\data\\campaigns\\" + deletedCampaignLog.CampaignId + "_" + i + "_LOG";
                    if (System.IO.File.Exists(logFilePath))
                    {
                        System.IO.File.Delete(logFilePath);
                        System.IO.File.Delete(logFilePath + "-log");
                    }

                    var sentFilePath = Application.StartupPath + "\\data\\campaigns\\" + deletedCampaignLog.CampaignId + "_" + i + "_SENT";
                    if (System.IO.File.Exists(sentFilePath))
                    {
                        System.IO.File.Delete(sentFilePath);
                        System.IO.File.Delete(sentFilePath + "-log");
                    }
                }

                // The record is removed last, after every file delete for this campaign has run
                // without throwing.
                _campaignsLogDb.RemoveDeletedCampaignRecord(deletedCampaignLog.Id);
            }
        }
        /// <summary>
        /// Does the same cleanup for deleted lists, where each list has a single file named
        /// "&lt;ListId&gt;_SEGMENT" in data\segments.
        /// </summary>
        private void CleanListsFiles()
        {
            var lists = _listsDb.GetDeletedRecords();
            foreach (var deletedList in lists)
            {
                var filePath = Application.StartupPath + "\\data\\segments\\" + deletedList.ListId + "_SEGMENT";
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                    System.IO.File.Delete(filePath + "-log"); // as in CleanCampaignFiles
                }

                // As for campaigns, the record goes once its file is gone.
                _listsDb.RemoveDeletedRecord(deletedList.Id);
            }
        }
        /// <summary>
        /// Checks that exactly one delivery service and exactly one template are checked, showing a
        /// separate message for none and for more than one. It then locks the inputs and starts the
        /// background worker.
        /// </summary>
        private void BtnSendTest_Click(object sender, EventArgs e)
        {
            // The log is cleared before the checks, so even a rejected click empties the previous
            // run's output.
            CB_ListBox_TestEmailLog.Items.Clear();

            if (CB_List_SmtpServices.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please Select a Delivery Service to Test", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (CB_List_SmtpServices.CheckedItems.Count > 1)
            {
                MessageBox.Show("Please Select One Delivery Service to Test", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (CB_listview_Templates.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please Select an Email Template to Test", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (CB_listview_Templates.CheckedItems.Count > 1)
            {
                MessageBox.Show("Please Select One Email Template to Test", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The button stays disabled until CB_backgroundWorker_TestEmail_RunWorkerCompleted
            // enables it again, so a second click cannot start the worker while it is still
            // running.
            CB_Btn_TestEmail.Enabled = false;
            CB_ListBox_TestEmailLog.Visible = true;
            CB_TxtBx_TestEmail.Enabled = false;
            CB_Btn_TestEmail.Text = "Sending...";
            CB_backgroundWorker_TestEmail.RunWorkerAsync();
        }

        /// <summary>
        /// Sends one test email through the checked delivery service. Each supported service type
        /// has its own branch, and all branches follow the same steps: load the template, load that
        /// type's settings by the service's Id, build the headers, send, then check the result. A
        /// service type that matches no branch sends nothing and shows no message.
        /// </summary>
        private void CB_backgroundWorker_TestEmail_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AddToLogBox("Preparing Delivery Service...", false, CB_ListBox_TestEmailLog);

                // The service list stores its database id in Tag as an int, while the template's
                // Tag is read through ToString and int.Parse. Changing either Tag type means
                // changing it in every branch.
                var service = _smtpDb.GetDeliveryServiceById((int)CB_List_SmtpServices.CheckedItems[0].Tag);

                if (service.ServiceType == DeliveryServiceType.Smtp)
                {
                    AddToLogBox("Delivery Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);
                    AddToLogBox("Configuring SMTP Server...", false, CB_ListBox_TestEmailLog);

                    // The template is looked up from the single checked item. BtnSendTest_Click
                    // checks that there is exactly one before starting the worker.
                    var template =
                        _templateDb.GetTemplateById(
                            int.Parse(CB_listview_Templates.CheckedItems[0].Tag.ToString()));

                    var smtpServer =
                        _smtpDb.GetSmtpServerByParentId(service.Id);

                    AddToLogBox("Sending Test Email using : " + service.FriendlyName, false, CB_ListBox_TestEmailLog);
                    var smtp = new DeliveryServices.SmtpServerWrapper();

                    // Each header row becomes one "name|value" string from its first two columns.
                    // For example, a row "X-Tag" with value "abc" gives "X-Tag|abc", and no rows
                    // gives an empty list.
                    var tempHeaders = new List<string>();
                    if (CB_ListBox_Headers.Items.Count > 0)
                    {
                        tempHeaders.AddRange(CB_ListBox_Headers.Items.Cast<ListViewItem>()
                            .Select(item => item.Text + "|" + item.SubItems[1].Text));
                    }

                    // .Result waits for the send to finish on this worker thread. Note the
                    // argument order: SMTP passes its server settings first and the service
                    // second.
                    var result = smtp.SendTestEmail(smtpServer, service, CB_TxtBx_TestEmail.Text, template, tempHeaders)
                        .Result;

                    // Only the exact string "OK" counts as success. Any other reply is written to
                    // the log as the error text.
                    if (result == "OK")
                    {
                        AddToLogBox("Email : " + CB_TxtBx_TestEmail.Text + " | Sent", false, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Test Message Sent", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The sent count goes up by 1 only after a successful send, and
                        // LoadSmtpServers reloads the list so the new count is shown.
                        _smtpDb.IncrementTotalEmailsSent(1, service.Id);
                        LoadSmtpServers();
                    }
                    else
                    {
                        AddToLogBox("Error : " + result, true, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Error Sending Test Email", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

                if (service.ServiceType == DeliveryServiceType.AmazonSes)
                {
                    AddToLogBox("Delivery Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);
                    AddToLogBox("Configure AWS SES Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);

                    var template =
                        _templateDb.GetTemplateById(
                            int.Parse(CB_listview_Templates.CheckedItems[0].Tag.ToString()));

                    var amazonService =
                        _smtpDb.GetSesServiceByParentId(service.Id);

                    AddToLogBox("Sending Test Email using : " + service.FriendlyName, false, CB_ListBox_TestEmailLog);
                    var aws = new DeliveryServices.AmazonSesWrapper();

                    var tempHeaders = new List<string>();
                    if (CB_ListBox_Headers.Items.Count > 0)
                    {
                        tempHeaders.AddRange(CB_ListBox_Headers.Items.Cast<ListViewItem>()
                            .Select(item => item.Text + "|" + item.SubItems[1].Text));
                    }

                    // Unlike the SMTP and Gmail branches, this call passes the general service
                    // first and the type's settings second.
                    var result = aws.SendTestEmail(service, amazonService, CB_TxtBx_TestEmail.Text, template, tempHeaders)
                        .Result;

                    if (result == "OK")
                    {
                        AddToLogBox("Email : " + CB_TxtBx_TestEmail.Text + " | Sent", false, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Test Message Sent", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        _smtpDb.IncrementTotalEmailsSent(1, service.Id);
                        LoadSmtpServers();
                    }
                    else
                    {
                        AddToLogBox("Error : " + result, true, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Error Sending Test Email", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

                // Same steps as the other branches, with the type's settings loaded by
                // GetSendGridServiceByParentId.
                if (service.ServiceType == DeliveryServiceType.SendGrid)
                {
                    AddToLogBox("Delivery Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);
                    AddToLogBox("Configure SendGrid Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);


                    var template =
                        _templateDb.GetTemplateById(
                            int.Parse(CB_listview_Templates.CheckedItems[0].Tag.ToString()));

                    var sendgridService =
                        _smtpDb.GetSendGridServiceByParentId(service.Id);

                    AddToLogBox("Sending Test Email using : " + service.FriendlyName, false, CB_ListBox_TestEmailLog);
                    var sendGrid = new DeliveryServices.SendgridWrapper();

                    var tempHeaders = new List<string>();
                    if (CB_ListBox_Headers.Items.Count > 0)
                    {
                        tempHeaders.AddRange(CB_ListBox_Headers.Items.Cast<ListViewItem>()
                            .Select(item => item.Text + "|" + item.SubItems[1].Text));
                    }

                    var result = sendGrid.SendTestEmail(service, sendgridService, CB_TxtBx_TestEmail.Text, template, tempHeaders)
                        .Result;
                    

                    if (result == "OK")
                    {
                        AddToLogBox("Email : " + CB_TxtBx_TestEmail.Text + " | Sent", false, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Test Message Sent", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        _smtpDb.IncrementTotalEmailsSent(1, service.Id);
                        LoadSmtpServers();
                    }
                    else
                    {
                        AddToLogBox("Error : " + result, true, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Error Sending Test Email", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

                // Same steps as the other branches, with the type's settings loaded by
                // GetPostalServiceByParentId.
                if (service.ServiceType == DeliveryServiceType.Postal)
                {
                    AddToLogBox("Delivery Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);
                    AddToLogBox("Configure Postal API Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);

                    var template =
                        _templateDb.GetTemplateById(
                            int.Parse(CB_listview_Templates.CheckedItems[0].Tag.ToString()));

                    var postalService =
                        _smtpDb.GetPostalServiceByParentId(service.Id);

                    AddToLogBox("Sending Test Email using : " + service.FriendlyName, false, CB_ListBox_TestEmailLog);
                    var postal = new DeliveryServices.PostalWrapper();

                    var tempHeaders = new List<string>();
                    if (CB_ListBox_Headers.Items.Count > 0)
                    {
                        tempHeaders.AddRange(CB_ListBox_Headers.Items.Cast<ListViewItem>()
                            .Select(item => item.Text + "|" + item.SubItems[1].Text));
                    }

                    // Like the SendGrid branch, the general service comes first and the type's
                    // settings second.
                    var result = postal.SendTestEmail(service, postalService,
                            CB_TxtBx_TestEmail.Text, template, tempHeaders)
                        .Result;

                    if (result == "OK")
                    {
                        AddToLogBox("Email : " + CB_TxtBx_TestEmail.Text + " | Sent", false, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Test Message Sent", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        _smtpDb.IncrementTotalEmailsSent(1, service.Id);
                        LoadSmtpServers();
                    }
                    else
                    {
                        AddToLogBox("Error : " + result, true, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Error Sending Test Email", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

                if (service.ServiceType == DeliveryServiceType.Gmail)
                {
                    AddToLogBox("Delivery Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);
                    AddToLogBox("Configure Gsuite/Gmail Service: " + service.ServiceType, false, CB_ListBox_TestEmailLog);


                    var template =
                        _templateDb.GetTemplateById(
                            int.Parse(CB_listview_Templates.CheckedItems[0].Tag.ToString()));

                    var gsuiteService =
                        _smtpDb.GetGsuiteServiceByParentId(service.Id);


                    AddToLogBox("Sending Test Email using : " + service.FriendlyName, false, CB_ListBox_TestEmailLog);
                    var gmail = new DeliveryServices.GmailWrapper();

                    var tempHeaders = new List<string>();
                    if (CB_ListBox_Headers.Items.Count > 0)
                    {
                        tempHeaders.AddRange(CB_ListBox_Headers.Items.Cast<ListViewItem>()
                            .Select(item => item.Text + "|" + item.SubItems[1].Text));
                    }

                    // Like the SMTP branch, the type's settings are passed first and the general
                    // service second.
                    var result = gmail.SendTestEmail(gsuiteService, service, CB_TxtBx_TestEmail.Text, template,
                            tempHeaders)
                        .Result;

                    if (result == "OK")
                    {
                        AddToLogBox("Email : " + CB_TxtBx_TestEmail.Text + " | Sent", false, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Test Message Sent", "Test Email", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        _smtpDb.IncrementTotalEmailsSent(1, service.Id);
                        LoadSmtpServers();
                    }
                    else
                    {
                        AddToLogBox("Error : " + result, true, CB_ListBox_TestEmailLog);
                        MessageBox.Show("Error Sending Test Email", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }

               
            }
            catch (Exception error)
            {
                // Every exception in the branches, including a bad Tag cast or parse, ends here.
                // Because it is caught inside DoWork, the completion handler still runs as it does
                // after a normal finish.
                AddToLogBox("Error : " + error.Message, true, CB_ListBox_TestEmailLog);
                MessageBox.Show("Error Sending Test Email, Please contact support", "Test Email Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs after DoWork returns, whether the send succeeded, failed or threw. It puts the
        /// button and address box back to their state before the click.
        /// </summary>
        private void CB_backgroundWorker_TestEmail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CB_Btn_TestEmail.Text = "Send";
            CB_Btn_TestEmail.Enabled = true;
            CB_TxtBx_TestEmail.Enabled = true;
        }

        /// <summary>
        /// Refuses to start when the campaign limit is reached or the name was not accepted.
        /// Otherwise it prepares the progress display and starts the campaign-creation worker.
        /// </summary>
        private void BtnRunCampaign_Click(object sender, EventArgs e)
        {
            // A limit of -1 means there is no cap, so the count check is skipped.
            if (Properties.Settings.Default.l_maxcampaigns != -1)
            {
                // Count > limit - 1 is the same as count >= limit. For example, with a limit of 3,
                // a list of 3 campaigns is refused and a list of 2 is allowed.
                if (CP_List_Campaings.Items.Count > Properties.Settings.Default.l_maxcampaigns - 1)
                {
                    MessageBox.Show(
                        "You can create a maximum of " + Properties.Settings.Default.l_maxcampaigns +
                        " campaigns at the same time in this version, please delete or archive campaings then try again",
                        "Run Campaign", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // A name Tag of "0" marks a name that was not accepted. Any other value, including
            // null, lets creation go ahead.
            if ((string)CB_TxtBx_CampaignName.Tag == "0")
            {
                MessageBox.Show("Please Enter a Valid Unique Campaign Name", "Campaign Name Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // This flag is set to true before the worker starts, so it reads true from the
                // start of the creation run.
                CB_CampaignCreated_Success = true;
                CB_Btn_CreateCampaign.Enabled = false;
                CB_progressBar_CreateCampaign.Visible = true;
                // The bar runs from 0 to 10, so any progress updates during creation are counted
                // in that range.
                CB_progressBar_CreateCampaign.Maximum = 10;
                CB_progressBar_CreateCampaign.Value1 = 0;

                CB_PictureBox_Loading.Visible = true;

                // The create button was disabled above, so only one creation worker can be started
                // from this button at a time.
                CB_backgroundWorker_CreateCampaign.RunWorkerAsync();
            }
        }
    }
}
