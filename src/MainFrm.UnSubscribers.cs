/*
 * Pulls unsubscribe records dated from just before the last saved sync in a background worker,
 * stores each one, marks the matching list entry unsubscribed, and advances a progress bar through
 * the UI thread. The sync time is saved only after every record is handled.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using SuperEmailSender.DB;
using SuperEmailSender.Properties;


namespace SuperEmailSender
{
    public partial class MainFrm
    {
        #region UnSubscribe handling

        private void backgroundWorkerHandleSubscribes_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Going back one day overlaps the previous window, so records near its edge can be
                // fetched again.
                var fromDate = Settings.Default.unSubscribes_LastSync.AddDays(-1);
                var unSubsJson = getUnSubscribers(fromDate);
                // Returning on this sentinel leaves the saved sync time unchanged, so the next run
                // covers the same range.
                if (unSubsJson == "ERROR") return;

                dynamic rootObject = JsonConvert.DeserializeObject(unSubsJson);


                if (rootObject == null) return;

                int count = rootObject.Count;
                _helpers.InvokeIfRequired(ST_progressUnSubs, () => ST_progressUnSubs.Maximum = count);
                for (var i = 0; i < rootObject.Count; i++)
                {
                    string email = rootObject[i].Email.ToString();
                    var emailId = (int)rootObject[i].EmailId;
                    var segmentId = (int)rootObject[i].SegmentId;
                    var campaignId = (int)rootObject[i].CampaignId;
                    var unsubDate = (DateTime) rootObject[i].UnSubDate;
                    _unSubscribesDb.AddUnsubscribedRecord(email, emailId, segmentId, campaignId, unsubDate);

                    // A per-iteration copy lets the lambda report this record's position, reaching
                    // count after the last record.
                    var i1 = i;
                    _listsDb.UnSubscribeEmailRecord(emailId, segmentId);
                    _helpers.InvokeIfRequired(ST_progressUnSubs, () => ST_progressUnSubs.Value1 = i1 + 1);

                }
                Settings.Default.unSubscribes_LastSync = DateTime.Now;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                // An exception midway skips the timestamp save below, so the whole range is
                // fetched again next time.
                _errorLogDb.RecordErrorLogRecord("US001", ex.Message);
                MessageBox.Show(@"Error: " + ex.Message + @" (ECODE:US001)", @"Error Syncing UnSubscribers", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion
    }
}
