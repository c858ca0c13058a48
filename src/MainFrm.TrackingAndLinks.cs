/*
 * Drives the campaign tracking tab and a set of link buttons. Loading the archive fills the
 * campaign grid and selects its first row. The refresh button then starts a background worker for
 * that row. The worker asks a remote tracking service for open and unsubscribe counts, turns them
 * into percentages on three gauges, and advances a four-step progress bar. The remaining handlers
 * open web pages through Process.Start, and Dispose releases the form's components and two
 * database objects.
 */
using Microsoft.Win32;
using MimeKit;
using Newtonsoft.Json;
using SendGrid;
using SuperEmailSender.DB;
using SuperEmailSender.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gauges;

// ReSharper disable LocalizableElement

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        #region Tracking Tab Methods
        /// <summary>
        /// Runs on the worker thread, so every control update goes through
        /// _helpers.InvokeIfRequired. The four Value1 increments match the Maximum of 4 set by
        /// TR_BtnRefresh_Click. Any exception ends the run and is logged as TR001, after which
        /// RunWorkerCompleted still fires.
        /// </summary>
        private void TR_BackWorker_RefreshTracking_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Text = @"Getting Campaign Info...");
                Thread.Sleep(500);

                // The campaign id is read from the first cell of the first selected row, and is
                // cast to int.
                var campaignId = (int)TR_radGridView_CampaingsList.SelectedRows[0].Cells[0].Value;

                var selectedCampaign = _campaignsDb.GetCampaign(campaignId);
                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Value1 = TR_ProgressBar.Value1 + 1);

                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Text = @"Getting Open Rate...");

                // On any request failure this holds the text ERROR, which is not JSON. Parsing it
                // on the next step throws, so the catch below logs TR001.
                var trackingResult = GetOpenRateAPICall(campaignId);

                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Value1 = TR_ProgressBar.Value1 + 1);

                dynamic campainOpenRate = JsonConvert.DeserializeObject(trackingResult);

                // A value of -1 from the service ends the run early, leaving the progress bar
                // short of its maximum and the gauges unchanged.
                if (campainOpenRate == -1)
                {
                    return;
                }

                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Text = @"Getting UnSubscribers Rate...");

                var unSubTrackingResult = GetUnSubscribersRateAPICall(campaignId);

                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Value1 = TR_ProgressBar.Value1 + 1);

                dynamic campainUnSubTrackRate = JsonConvert.DeserializeObject(unSubTrackingResult);

                if (campainUnSubTrackRate == -1)
                {
                    return;
                }

                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Text = @"Calculating Values...");

                int campaignsSentEmails = _campaignsDb.GetCampaign(campaignId).SentEmails;
                int campaignsRecipients = _campaignsDb.GetCampaign(campaignId).Recipients;
                // Sent emails is the denominator of both the open and unsubscribe rates, which
                // are 0 while nothing has been sent.
                if (campaignsRecipients > 0)
                {
                    // These are integer percentages that truncate, for example 30 opens out of 120
                    // sent gives 100*30/120 = 25. emailsSentPercentage works the same way, so 120
                    // sent of 200 recipients gives 60.
                    dynamic ratePercentage = campaignsSentEmails > 0 ? 100 * campainOpenRate / campaignsSentEmails : 0;
                    int emailsSentPercentage = 100 * campaignsSentEmails / campaignsRecipients;

                    _helpers.InvokeIfRequired(TR_GaugeOpenRate, () => TR_GaugeOpenRate.Value = ratePercentage);
                    _helpers.InvokeIfRequired(TR_GaugeSentRate, () => TR_GaugeSentRate.Value = emailsSentPercentage);

                    dynamic unSubPercentage = campaignsSentEmails > 0 ? 100 * campainUnSubTrackRate / campaignsSentEmails : 0;

                    _helpers.InvokeIfRequired(TR_GaugeUnSubs, () => TR_GaugeUnSubs.Value = unSubPercentage);

                }

                // The fourth and last increment is reached only when both service values differ
                // from -1. It brings the bar to its maximum of 4.
                _helpers.InvokeIfRequired(TR_ProgressBar, () => TR_ProgressBar.Value1 = TR_ProgressBar.Value1 + 1);
                Thread.Sleep(1000);

            }
            catch (Exception ec)
            {
                _errorLogDb.RecordErrorLogRecord("TR001", ec.Message);
            }
        }

        /// <summary>
        /// Pairs with the EnableTrackingControls(true) call made before the worker starts, and runs
        /// whether DoWork finished, returned early or threw.
        /// </summary>
        private void TR_BackWorker_RefreshTracking_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableTrackingControls(false);
        }

        private void TR_Btn_LoadCampaigns_Click(object sender, EventArgs e)
        {
            //Refresh Campaings List
            LoadAllCampaignsFromArchive();

        }

        /// <summary>
        /// Clears the campaign grid, the log list and the thread drop-down before querying. An
        /// empty archive therefore leaves all three empty and disables the undelivered-list button.
        /// </summary>
        private void LoadAllCampaignsFromArchive()
        {
            try
            {
                _helpers.InvokeIfRequired(TR_radGridView_CampaingsList, () => TR_radGridView_CampaingsList.DataSource = null);
                _helpers.InvokeIfRequired(LOG_radlist_Logs, () => LOG_radlist_Logs.DataSource = null);
                _helpers.InvokeIfRequired(LOG_dropDown_Threads, () => LOG_dropDown_Threads.Items.Clear());
                var campaingsList = _campaignsDb.GetAllCampaignsListForArchive();

                if (!campaingsList.Any())
                {
                    LOG_Btn_CreateListFromUnDelivered.Enabled = false;
                    return;
                }

                TR_radGridView_CampaingsList.DataSource = campaingsList;

                // Only columns 0 and 1 stay visible, and columns 2 to 18 are hidden by index. If
                // the data source has fewer columns, the indexer throws and the catch below
                // reports SL001.
                TR_radGridView_CampaingsList.Columns[0].HeaderText = @"ID";
                TR_radGridView_CampaingsList.Columns[2].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[3].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[4].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[5].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[6].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[7].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[8].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[9].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[10].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[11].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[12].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[13].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[14].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[15].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[16].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[17].IsVisible = false;
                TR_radGridView_CampaingsList.Columns[18].IsVisible = false;

                TR_radGridView_CampaingsList.Columns[0].Width = 10;
                TR_radGridView_CampaingsList.Columns[1].AutoSizeMode = BestFitColumnMode.HeaderCells | BestFitColumnMode.DisplayedCells | BestFitColumnMode.AllCells;

                // Selects the first campaign so a refresh has a row to work on. The label shows
                // column 1 of that row.
                if (TR_radGridView_CampaingsList.RowCount > 0)
                {
                    TR_radGridView_CampaingsList.Rows[0].IsSelected = true;
                    LOG_lbl_SelectedCampaign.Text = TR_radGridView_CampaingsList.SelectedRows[0].Cells[1].Value.ToString();
                }

            }
            catch (Exception ec)
            {
                // The error is both shown to the user and recorded under the same code, SL001.
                MessageBox.Show(@"Error Loading Campaings (" + ec.Message + " ) " + @"Error Code: SL001", @"Tracking", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL001", ec.Message);
            }
        }

        /// <summary>
        /// Does nothing without a selected row, because DoWork reads SelectedRows[0].
        /// BackgroundWorker.RunWorkerAsync throws if the worker is still busy.
        /// </summary>
        private void TR_BtnRefresh_Click(object sender, EventArgs e)
        {
            if (TR_radGridView_CampaingsList.SelectedRows.Count <= 0)
            {
                return;
            }

            TR_ProgressBar.Value1 = 0;
            // Set to 4 to match the four increments made in DoWork.
            TR_ProgressBar.Maximum = 4;
            EnableTrackingControls(true);
            TR_BackWorker_RefreshTracking.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the raw response body for the caller to parse. The user id from the settings and
        /// the campaign id are put into the query string.
        /// </summary>
        private static string GetOpenRateAPICall(int campaignId)
        {
            var requestUrl = @"https://tracking-service.example/api/track/GetOpenRate?appUserId=" + Settings.Default.UserID + "&campaignId=" + campaignId;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(requestUrl);
                // The 10-second timeout applies to getting the response, and a timeout raises a
                // WebException that the catch turns into ERROR.
                request.Timeout = 10000;
                request.Method = "GET";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    using (var reader = new StreamReader(stream ?? throw new InvalidOperationException()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
                return "ERROR";
            }

        }

        /// <summary>
        /// Same request pattern as GetOpenRateAPICall with a different endpoint path. It is also
        /// ERROR on any failure.
        /// </summary>
        private static string GetUnSubscribersRateAPICall(int campaignId)
        {
            var requestUrl = @"https://tracking-service.example/api/Subscribe/GetUnSubRate?appUserId=" + Settings.Default.UserID + "&campaignId=" + campaignId;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(requestUrl);
                request.Timeout = 10000;
                request.Method = "GET";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    using (var reader = new StreamReader(stream ?? throw new InvalidOperationException()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
                return "ERROR";
            }
        }
        #endregion

        private void CB_listview_Templates_SelectedItemChanged(object sender, EventArgs e)
        {
        }

        private void radPageViewPageTP_Paint(object sender, PaintEventArgs e)
        {

        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {

        }

        private void CB_picAd_Click(object sender, EventArgs e)
        {
            // Each of these handlers hands a fixed address to Process.Start, so the link opens
            // outside the application.
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad2");
        }

        private void CP_PicAd_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad3");
        }

        private void LM_picAd_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad4");
        }

        private void TP_picAd_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad5");
        }

        private void DS_picAd_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad6");
        }

        private void TR_PicAd_Click(object sender, EventArgs e)
        {
            // Opens the same link as TP_picAd_Click.
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad5");
        }
        private void SL_picAd_Click(object sender, EventArgs e)
        {
            // Opens the same link as CB_picAd_Click.
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-ad2");
        }

        private void CB_List_SmtpServices_SelectedItemChanged(object sender, EventArgs e)
        {

        }

        private void ST_Donate_Click(object sender, EventArgs e)
        {
            // Uses the same Process.Start pattern as the image handlers above.
            System.Diagnostics.Process.Start("http://short-links.example/super-email-sender-donate");
        }

        private void MainBtnUpdate_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor-site.example/super-email-sender/");
        }


        /// <summary>
        /// The components container and the two database objects are disposed only when disposing
        /// is true and components is non-null. base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _logsDb.Dispose();
                _smtpDb.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
