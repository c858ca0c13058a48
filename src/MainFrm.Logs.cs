/*
 * Drives the campaign-archive part of the main form and also holds two unsubscribe-related
 * members: a completion handler for the unsubscribe worker and an HTTP fetch of unsubscribed
 * users. LoadAllCampaignsArchive binds archived campaigns from _campaignsDb into a grid. Clicking
 * a row shows that campaign's log records and fills a thread dropdown from its ThreadCount.
 * Picking a thread loads that thread's sending and sent logs from _campaignsLogDb, but only when
 * the matching files exist under data\campaigns beside the executable. Delete and clear actions
 * call AddCampaignDeletedRecord before DeleteCampaign for each campaign, then empty or reload the
 * panels.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI.Data;

namespace SuperEmailSender
{
    public partial class MainFrm
    {
        /// <summary>
        /// Runs when the unsubscribe-handling worker ends; e is not inspected, so the same reset
        /// happens after success, failure or cancellation. It hides the status picture and progress
        /// bar, sets progress back to 0, collapses the status label and re-enables the handle
        /// button so another run can be started.
        /// </summary>
        private void backgroundWorkerHandleSubscribes_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _helpers.InvokeIfRequired(ST_Pic_UnSubHandle, delegate { ST_Pic_UnSubHandle.Visible = false; });
            _helpers.InvokeIfRequired(ST_progressUnSubs, delegate { ST_progressUnSubs.Value1 = 0; });
            _helpers.InvokeIfRequired(ST_progressUnSubs, delegate { ST_progressUnSubs.Visible = false; });
            _helpers.InvokeIfRequired(StatusLabelElementHandleUnSubs, delegate { StatusLabelElementHandleUnSubs.Visibility = Telerik.WinControls.ElementVisibility.Collapsed; });
            _helpers.InvokeIfRequired(ST_BtnHandleUnsubs, delegate { ST_BtnHandleUnsubs.Enabled = true; });
        }

        /// <summary>
        /// Returns the raw response body, or the literal "ERROR" on any failure, so callers must
        /// check for "ERROR" before parsing. lastSync is appended in the invariant culture's format
        /// (month first), URL-encoded, whatever the machine's regional settings.
        /// </summary>
        private string getUnSubscribers(DateTime lastSync)
        {
            // The invariant culture formats the DateTime as month/day/year with a time part.
            // EscapeDataString then turns slashes, spaces and colons into %2F, %20 and %3A, so the
            // value stays a single query parameter. UserID is appended as it is, without escaping.
            var url = "https://service.example/api/Subscribe/GetUnSubscribedUsers?appUserID=" + Properties.Settings.Default.UserID + "&lastSync=" + Uri.EscapeDataString(lastSync.ToString(System.Globalization.CultureInfo.InvariantCulture));
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                // 10000 ms is a 10 second limit; when it runs out GetResponse throws, and the
                // catch below turns that into "ERROR".
                request.Timeout = 10000;
                request.Method = "GET";

                // Lets the server send a gzip or deflate body, which is decompressed before
                // reading, so ReadToEnd returns plain text.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        // Turning a null stream into an exception sends it through the same catch
                        // path, so callers get "ERROR" rather than null.
                        if (stream == null) throw new InvalidOperationException();
                        using (var readStream = new StreamReader(stream))
                        {
                            return readStream.ReadToEnd();
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                // HTTP error statuses also make GetResponse throw a WebException, so they land
                // here too and are logged under code US002.
                _errorLogDb.RecordErrorLogRecord("US002", ex.Message);
                return "ERROR";
            }
        }
        
        /// <summary>
        /// Every bound view on the tab is emptied first, so nothing from an earlier selection stays
        /// visible. When the archive query returns no campaigns, the method stops with all views
        /// empty and the undelivered-list button disabled.
        /// </summary>
        private void LoadAllCampaignsArchive()
        {
            try
            {

                _helpers.InvokeIfRequired(LOG_radGridView_CampaingsList, delegate { LOG_radGridView_CampaingsList.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_dropDown_Threads, delegate { LOG_dropDown_Threads.Items.Clear(); });

                _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.DataSource = null; });


                var rec = _campaignsDb.GetAllCampaignsListForArchive();
                if (!rec.Any())
                {
                    LOG_Btn_CreateListFromUnDelivered.Enabled = false;
                    return;
                }
                LOG_Btn_CreateListFromUnDelivered.Enabled = true;

                // The column indices below depend on the shape of the archive records, which must
                // have at least 19 columns (0 to 18). Only column 0 (ID), column 1 (the name
                // copied into the label) and column 12 ("Sent") stay visible. A missing index
                // throws and is reported as SL001.
                LOG_radGridView_CampaingsList.DataSource = rec;
                LOG_radGridView_CampaingsList.Columns[0].HeaderText = "ID";
                LOG_radGridView_CampaingsList.Columns[12].HeaderText = "Sent";
                LOG_radGridView_CampaingsList.Columns[2].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[3].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[4].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[5].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[6].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[7].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[8].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[9].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[10].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[11].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[13].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[14].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[15].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[16].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[17].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[18].IsVisible = false;
                LOG_radGridView_CampaingsList.Columns[0].Width = 10;
                LOG_radGridView_CampaingsList.Columns[12].Width = 15;
                LOG_radGridView_CampaingsList.Columns[1].AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.DisplayedCells;

                // Only the first row is selected and its column-1 value copied into the label.
                // This method itself does not load that campaign's logs or threads; the grid's
                // Click handler does that.
                if (LOG_radGridView_CampaingsList.RowCount > 0)
                {
                    LOG_radGridView_CampaingsList.Rows[0].IsSelected = true;
                    LOG_lbl_SelectedCampaign.Text = LOG_radGridView_CampaingsList.SelectedRows[0].Cells[1].Value.ToString();
                }
                else
                {
                    LOG_lbl_SelectedCampaign.Text = "-";
                }
            }
            catch (Exception ex)
            {
                // Any failure above is both shown to the user and written to the error log under
                // the same code.
                MessageBox.Show("Error Loading Archives (" + ex.Message + " ) Error Code: SL001", @"Campaign Logs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL001", ex.Message);
            }
        }

        private void LOG_Btn_LoadCampaings_Click(object sender, EventArgs e)
        {
            LoadAllCampaignsArchive();
        }

        /// <summary>
        /// Shows the clicked campaign's details. The thread dropdown and both per-thread lists are
        /// cleared first, so a failed or empty load leaves none of the previous campaign's thread
        /// data behind. With no selected row, the log list is also cleared and the undelivered-list
        /// button is disabled.
        /// </summary>
        private void LOG_radGridView_CampaingsList_Click(object sender, EventArgs e)
        {
            try
            {
                _helpers.InvokeIfRequired(LOG_dropDown_Threads, delegate { LOG_dropDown_Threads.Items.Clear(); });
                _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.DataSource = null; });

                if (LOG_radGridView_CampaingsList.SelectedRows.Count <= 0)
                {
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.DataSource = null; });
                    LOG_Btn_CreateListFromUnDelivered.Enabled = false;
                    return;
                }
                LOG_Btn_CreateListFromUnDelivered.Enabled = true;

                // This is an unboxing cast, so cell 0 must hold a boxed int; any other type throws
                // and is reported as SL002.
                var campID = (int)LOG_radGridView_CampaingsList.SelectedRows[0].Cells[0].Value;
                var cmp = _campaignsDb.GetCampaign(campID);

                LOG_lbl_SelectedCampaign.Text = cmp.Name;
                LOG_lbl_simulated.Visible = cmp.SimulationMode;

                // For campaign 7 this is StartupPath\data\campaigns\7. The file's existence only
                // decides whether the log list is filled; the records themselves come from
                // _campaignsLogDb.
                var campPath = Application.StartupPath + "\\data\\campaigns\\" + campID;

                if (File.Exists(campPath))
                {
                    var rec = _campaignsLogDb.GetLogRecords(campID);
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.DataSource = rec; });
                    // Columns 0 and 1 are hidden and columns 3 and 4 are renamed and sized; column
                    // 2 keeps its default header.
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[0].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[1].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[3].HeaderText = "Is Error?"; });
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[3].Width = 50; });
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[4].HeaderText = "Log"; });
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.Columns[4].Width = 500; });
                }
                else
                {
                    _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.DataSource = null; });
                }

                //Load Threads
                LOG_dropDown_Threads.Items.Clear();
                // Each thread gets an item numbered from 0, and its Tag holds that int index,
                // which the thread handler later casts back with (int) to build file names. A
                // ThreadCount of 3 gives "Thread 0", "Thread 1" and "Thread 2". A count of 0 or
                // less adds no items, so no thread is selected.
                var threadsNum = cmp.ThreadCount;

                for (var i = 0; i < threadsNum; i++)
                {
                    var itm = new Telerik.WinControls.UI.RadListDataItem
                    {
                        Text = "Thread " + i,
                        Tag = i
                    };


                    LOG_dropDown_Threads.Items.Add(itm);
                }

                if (LOG_dropDown_Threads.Items.Count > 0)
                {
                    // Picks the first thread by default; LOG_dropDown_Threads_SelectedIndexChanged
                    // reads that item's Tag to find the per-thread files.
                    LOG_dropDown_Threads.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Loading Campaign Archive Log (" + ex.Message + " ) Error Code: SL002", @"Campaign Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL002", ex.Message);
            }

        }

        /// <summary>
        /// Both guards return without touching the lists. One applies when no campaign row is
        /// selected; the other applies when no thread item is selected, as right after the dropdown
        /// is cleared.
        /// </summary>
        private void LOG_dropDown_Threads_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            try
            {
                if (LOG_radGridView_CampaingsList.SelectedRows.Count <= 0) return;
                var campID = (int)LOG_radGridView_CampaingsList.SelectedRows[0].Cells[0].Value;

                // Ignore when there are no Threads in slect list
                if (LOG_dropDown_Threads.SelectedItems.Count == 0)
                {
                    return;
                }

                // The per-thread file names are built from the campaign ID and the thread Tag:
                // campaign 7, thread 2 gives "7_2_LOG" here and "7_2_SENT" below. The two files
                // are checked separately, so one list can be filled while the other is cleared.
                var logPath = Application.StartupPath + "\\data\\campaigns\\" + campID + "_" + LOG_dropDown_Threads.SelectedItem.Tag + "_LOG";

                if (File.Exists(logPath))
                {
                    // The Tag can be cast straight to int because it was set from the loop's int
                    // counter when the dropdown was filled.
                    var rec = _campaignsLogDb.GetSendingLogRecords(campID, (int)LOG_dropDown_Threads.SelectedItem.Tag);

                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.DataSource = rec; });
                    // In the sending log, columns 0 to 2 are hidden and columns 3 to 5 get
                    // readable headers; columns 4 and 5 are also given fixed widths.
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[0].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[1].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[2].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[3].HeaderText = "Time Recorded"; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[4].HeaderText = "Is Error?"; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[5].HeaderText = "Log"; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[4].Width = 50; });
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.Columns[5].Width = 500; });

                }
                else
                {
                    _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.DataSource = null; });
                }

                var sentPath = Application.StartupPath + "\\data\\campaigns\\" + campID + "_" + LOG_dropDown_Threads.SelectedItem.Tag + "_SENT";

                if (File.Exists(sentPath))
                {
                    var rec = _campaignsLogDb.GetCampaignSentRecords(campID, (int)LOG_dropDown_Threads.SelectedItem.Tag);

                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.DataSource = rec; });
                    // In the sent log, columns 0, 2 and 4 are hidden; column 1 becomes "Email" and
                    // column 3 becomes "Sent At".
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.Columns[0].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.Columns[2].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.Columns[4].Visible = false; });
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.Columns[1].HeaderText = "Email"; });
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.Columns[3].HeaderText = "Sent At"; });
                }
                else
                {
                    _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.DataSource = null; });

                }
                // The count is read after binding, so 120 sent items show "120". "-" is shown when
                // the list is empty, including when it was cleared because the _SENT file is
                // missing.
                LOG_lbl_ThreadEmailsSent.Text = LOG_radListView_SentLog.Items.Count > 0 ? LOG_radListView_SentLog.Items.Count.ToString() : "-";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Loading Thread Archive Log (" + ex.Message + " ) Error Code: SL004", @"Campaign Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL004", ex.Message);
            }
        }

        /// <summary>
        /// Deletes only the selected campaign, and only after the user confirms with Yes.
        /// </summary>
        private void LOG_Btn_DeleteCampaign_Click(object sender, EventArgs e)
        {
            try
            {
                if (LOG_radGridView_CampaingsList.SelectedRows.Count <= 0) return;

                if (DialogResult.No == MessageBox.Show(@"Are you sure you want to delete the selected campaign? All Archived Data and Stats for this campaign will be Deleted!", @"Delete Campaign", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    return;

                var campID = (int)LOG_radGridView_CampaingsList.SelectedRows[0].Cells[0].Value;
                // GetCampaign runs before DeleteCampaign, so the thread count passed with the
                // deletion record is read while the campaign is still stored.
                _campaignsLogDb.AddCampaignDeletedRecord(campID, _campaignsDb.GetCampaign(campID).ThreadCount);
                _campaignsDb.DeleteCampaign(campID);

                // Reloading rebuilds the grid and empties the detail views, so none of the deleted
                // campaign's data remains on screen.
                LoadAllCampaignsArchive();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Deleting Campaign Archive Log (" + ex.Message + " ) Error Code: SL003", @"Campaign Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL003", ex.Message);
            }
        }

        /// <summary>
        /// Deletes every campaign in the grid, not just the selected one, after a single
        /// confirmation. If any deletion throws, the loop stops: campaigns handled before it stay
        /// deleted, the views are not cleared, and SL005 is reported.
        /// </summary>
        private void LOG_Btn_ClearLogs_Click(object sender, EventArgs e)
        {
            try
            {
                if (LOG_radGridView_CampaingsList.Rows.Count <= 0) return;

                if (DialogResult.No == MessageBox.Show(@"Are you sure you want to clear Archive? All Archived Data and Stats will be Deleted!", @"Delete Campaign", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    return;

                foreach (var row in LOG_radGridView_CampaingsList.Rows)
                {
                    var campID = (int)row.Cells[0].Value;
                    _campaignsLogDb.AddCampaignDeletedRecord(campID, _campaignsDb.GetCampaign(campID).ThreadCount);
                    _campaignsDb.DeleteCampaign(campID);
                }

                // All archive views are emptied directly here instead of calling
                // LoadAllCampaignsArchive; after that, LoadCampaigns(false) is called.
                _helpers.InvokeIfRequired(LOG_radGridView_CampaingsList, delegate { LOG_radGridView_CampaingsList.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_radlist_Logs, delegate { LOG_radlist_Logs.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_dropDown_Threads, delegate { LOG_dropDown_Threads.Items.Clear(); });
                _helpers.InvokeIfRequired(LOG_radListView_SendingLog, delegate { LOG_radListView_SendingLog.DataSource = null; });
                _helpers.InvokeIfRequired(LOG_radListView_SentLog, delegate { LOG_radListView_SentLog.DataSource = null; });

                LoadCampaigns(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Deleting Campaign Archive Logs (" + ex.Message + " ) Error Code: SL005", @"Campaign Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _errorLogDb.RecordErrorLogRecord("SL005", ex.Message);

            }
        }

        /// <summary>
        /// Opens the undelivered-list dialog modally for the selected campaign. The campaign
        /// builder's and list manager's lists are reloaded only when the dialog reports DoneFlag
        /// after it closes.
        /// </summary>
        private void LOG_Btn_CreateListFromUnDelivered_Click(object sender, EventArgs e)
        {
            if (LOG_radGridView_CampaingsList.SelectedRows.Count <= 0) return;

            var campID = (int)LOG_radGridView_CampaingsList.SelectedRows[0].Cells[0].Value;
            var cmp = _campaignsDb.GetCampaign(campID);

            var cuFrm = new CreateListUndeliveredFrm { Campaign = cmp };
            cuFrm.ShowDialog();

            if (!cuFrm.DoneFlag) return;
            LoadListsInCampaignBuilder();
            LoadListsInListManager();
        }
    }
}
