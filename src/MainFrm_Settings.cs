/*
 * Handles the main form's Settings tab: checking and saving a custom tracking domain, opening help
 * links, and starting the unsubscriber sync. A custom domain must pass two checks before it is
 * saved. First, it needs a CNAME record pointing at tracking-service.example. Second, a GET to its
 * test endpoint must return JSON with Success equal to 1. Only then are the domain and HTTPS flag
 * written to Settings.Default. Typing the default domain, or pressing the default button, skips
 * both checks and saves it with HTTPS on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DnsClient;
using Newtonsoft.Json;
using SuperEmailSender.Properties;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        #region Tracking Domain

        private async void ST_Btn_verifyTrackingDomain_Click(object sender, EventArgs e)
        {
            // Shows the spinner and locks the button and text box so the domain cannot change
            // during the check; both the early return and the end of the method restore them.
            _helpers.InvokeIfRequired(ST_picLoadingVerifyDomain, () => { ST_picLoadingVerifyDomain.Visible = true; });
            _helpers.InvokeIfRequired(ST_lbl_trackingDomainVerified, () => { ST_lbl_trackingDomainVerified.Visible = false; });
            _helpers.InvokeIfRequired(ST_Btn_verifyTrackingDomain, () => { ST_Btn_verifyTrackingDomain.Enabled = false; });
            _helpers.InvokeIfRequired(ST_txt_trackingDomain, () => { ST_txt_trackingDomain.Enabled = false; });
            // The text is lower-cased and trimmed first, so " Tracking-Service.Example " also
            // takes this shortcut and skips the DNS and HTTP checks.
            if (ST_txt_trackingDomain.Text.ToLower().Trim() == "tracking-service.example")
            {
                Settings.Default.TrackingDomain = "tracking-service.example";
                Settings.Default.TrackingDomainHTTPS = true;
                Settings.Default.Save();
                ST_txt_trackingDomain.Text = "tracking-service.example";
                ST_CheckBox_TrackingDomainHTTPS.Checked = true;
                _helpers.InvokeIfRequired(ST_lbl_trackingDomainVerified, () => { ST_lbl_trackingDomainVerified.Visible = true; });
                _helpers.InvokeIfRequired(ST_picLoadingVerifyDomain, () => { ST_picLoadingVerifyDomain.Visible = false; });
                _helpers.InvokeIfRequired(ST_Btn_verifyTrackingDomain, () => { ST_Btn_verifyTrackingDomain.Enabled = true; });
                _helpers.InvokeIfRequired(ST_txt_trackingDomain, () => { ST_txt_trackingDomain.Enabled = true; });
                return;
            }

            var lookup = new LookupClient();
            IDnsQueryResponse result = null;
            try
            {
                // Asks only for CNAME records of the trimmed text; if the query throws, result
                // stays null, which the check below treats as invalid.
                result = await lookup.QueryAsync(ST_txt_trackingDomain.Text.Trim(), QueryType.CNAME);
            }
            catch (Exception)
            {
                // Offline, a DNS timeout or a name the resolver refuses finds no CNAME record.
            }
            ST_Btn_verifyTrackingDomain.Enabled = true;

            // A record matches when its lower-cased canonical name merely contains the default
            // domain, so "eu.tracking-service.example." also counts; one matching record is
            // enough.
            bool valid = result != null && result.Answers.CnameRecords()
                .Any(aRecord => aRecord.CanonicalName.Value.ToLower().Contains("tracking-service.example"));
            if (valid)
            {
                // TrackingTestAPI runs synchronously on this thread, so the handler waits for the
                // HTTP request, up to its 10-second timeout.
                string testResponse = TrackingTestAPI();
                if (testResponse != "ERROR")
                {

                    // "ERROR" is the failure sentinel from TrackingTestAPI; any other body is
                    // parsed as untyped JSON, and a reply such as {"Success":1} passes.
                    dynamic dynObj = JsonConvert.DeserializeObject(testResponse);

                    if (dynObj.Success == 1)
                    {
                        // Saves the trimmed text with its original casing, together with whatever
                        // HTTPS state the checkbox has at this moment.
                        Settings.Default.TrackingDomain = ST_txt_trackingDomain.Text.Trim();
                        Settings.Default.TrackingDomainHTTPS = ST_CheckBox_TrackingDomainHTTPS.Checked;
                        Settings.Default.Save();
                        _helpers.InvokeIfRequired(ST_lbl_trackingDomainVerified,
                            () => { ST_lbl_trackingDomainVerified.Visible = true; });
                    }
                    else
                    {
                        MessageBox.Show("CNAME is Valid, but The Test Failed, Please Check The HTTP Option, and try again");
                    }
                }
                else
                {
                    MessageBox.Show("CNAME is Valid, but The Test Failed, Please Check The HTTP Option, and try again");
                }
            }
            else
            {
                MessageBox.Show("Cannot find a valid CNAME record for " + ST_txt_trackingDomain.Text.Trim() + "! Remember, the CNAME of " + ST_txt_trackingDomain.Text.Trim() + " must point to tracking-service.example!");
            }
            _helpers.InvokeIfRequired(ST_picLoadingVerifyDomain, () => { ST_picLoadingVerifyDomain.Visible = false; });
            _helpers.InvokeIfRequired(ST_Btn_verifyTrackingDomain, () => { ST_Btn_verifyTrackingDomain.Enabled = true; });
            _helpers.InvokeIfRequired(ST_txt_trackingDomain, () => { ST_txt_trackingDomain.Enabled = true; });
        }

        private string TrackingTestAPI()
        {
            string url;
            var domain = ST_txt_trackingDomain.Text.Trim();
            if (ST_CheckBox_TrackingDomainHTTPS.Checked)
                url = "https://" + domain + "/api/Track/TestTracking";
            else
                url = "http://" + domain + "/api/Track/TestTracking";

            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // The timeout is in milliseconds, so the request gives up after 10 seconds.
                httpWebRequest.Timeout = 10000;
                httpWebRequest.Method = "GET";
                // Gzip or deflate bodies are decoded before reading, so the caller always receives
                // plain JSON text.
                httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;


                // GetResponse throws a WebException on an error status, and a null stream throws
                // InvalidOperationException; the catch below turns both into "ERROR".
                using (var resp = (HttpWebResponse)httpWebRequest.GetResponse())
                using (Stream stream = resp.GetResponseStream())
                using (var reader = new StreamReader(stream ?? throw new InvalidOperationException()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // Records the failure under code TR002 with the exception message.
                _errorLogDb.RecordErrorLogRecord("TR002", e.Message);
                return "ERROR";
            }
        }

        /// <summary>
        /// Marks the domain as verified without any DNS or HTTP test, matching the shortcut in the
        /// verify handler.
        /// </summary>
        private void ST_btn_useDefaultTrackingDomain_Click(object sender, EventArgs e)
        {
            Settings.Default.TrackingDomain = "tracking-service.example";
            Settings.Default.TrackingDomainHTTPS = true;
            Settings.Default.Save();
            ST_txt_trackingDomain.Text = "tracking-service.example";
            ST_CheckBox_TrackingDomainHTTPS.Checked = true;
            _helpers.InvokeIfRequired(ST_lbl_trackingDomainVerified, () => { ST_lbl_trackingDomainVerified.Visible = true; });
        }

        #endregion

        #region Tools

        private void ST_BtnMoreFreeTools_Click(object sender, EventArgs e)
        {
            Process.Start("http://links.example/super-email-sender-more");
        }

        #endregion

        #region Helps

        private void ST_btn_Tutorials_Click(object sender, EventArgs e)
        {
            Process.Start("http://links.example/super-email-sender-tutorials");
        }

        private void ST_BtnSuggestFeature_Click(object sender, EventArgs e)
        {
            Process.Start("http://links.example/super-email-sender-suggest");
        }

        private void ST_Btn_GetSupport_Click(object sender, EventArgs e)
        {
            Process.Start("http://links.example/super-email-sender-forum");
        }

        #endregion

        private void ST_BtnHandleUnsubs_Click(object sender, EventArgs e)
        {
            SyncUnSubscribers();
        }

        private void SyncUnSubscribers()
        {
            _helpers.InvokeIfRequired(ST_Pic_UnSubHandle, () => { ST_Pic_UnSubHandle.Visible = true; });
            // Resets the bar to zero so each sync run starts empty.
            _helpers.InvokeIfRequired(ST_progressUnSubs, () => { ST_progressUnSubs.Value1 = 0; });
            _helpers.InvokeIfRequired(ST_progressUnSubs, () => { ST_progressUnSubs.Visible = true; });
            _helpers.InvokeIfRequired(StatusLabelElementHandleUnSubs,
                () => { StatusLabelElementHandleUnSubs.Visibility = ElementVisibility.Visible; });
            _helpers.InvokeIfRequired(ST_BtnHandleUnsubs, () => { ST_BtnHandleUnsubs.Enabled = false; });
            // RunWorkerAsync throws if the worker is already busy; disabling the button above
            // keeps this handler from starting a second run while one is going.
            backgroundWorkerHandleSubscribes.RunWorkerAsync();
        }
    }
}
