using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using SuperEmailSender.DB;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        //START CAMPAIGN BUILDER FUNCTIONS

        private void CB_IncrementCreateCampaignProgressBar(int value)
        {
            // Called from the create worker's DoWork; a created campaign adds 1 ten times.
            _helpers.InvokeIfRequired(CB_progressBar_CreateCampaign, () =>
            {
                CB_progressBar_CreateCampaign.Value1 += value;
            });
        }

        /// <summary>
        /// Writes the campaign (status 0, waiting) and its delivery-service, template and header
        /// links from the builder's controls. TimePause is in seconds; -1 means a random pause
        /// between RandomPauseStart and RandomPauseEnd seconds. Rotation is on when several
        /// services are checked. e.Result carries the reason when nothing was created.
        /// </summary>
        private void CB_backgroundWorker_CreateCampaign_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string campaignName = CB_TxtBx_CampaignName.Text.Trim();
                if (string.IsNullOrWhiteSpace(campaignName) || _campaignsDb.GetCampaignByName(campaignName).Any())
                {
                    CB_CampaignCreated_Success = false;
                    e.Result = "Please Enter a Valid Unique Campaign Name";
                    return;
                }
                CB_IncrementCreateCampaignProgressBar(1);

                if (CB_DropList_EmailLists.SelectedItem == null)
                {
                    CB_CampaignCreated_Success = false;
                    e.Result = "Please Select an Email List";
                    return;
                }
                CB_IncrementCreateCampaignProgressBar(1);

                if (CB_List_SmtpServices.CheckedItems.Count == 0)
                {
                    CB_CampaignCreated_Success = false;
                    e.Result = "Please Select at Least One Delivery Service";
                    return;
                }
                CB_IncrementCreateCampaignProgressBar(1);

                if (CB_listview_Templates.CheckedItems.Count == 0)
                {
                    CB_CampaignCreated_Success = false;
                    e.Result = "Please Select at Least One Email Template";
                    return;
                }
                CB_IncrementCreateCampaignProgressBar(1);

                int selectedEmailListId = Convert.ToInt32(CB_DropList_EmailLists.SelectedItem.Tag);
                int readyContactsCount = _listsDb.GetReadyContactsByEmailList(selectedEmailListId).Count();
                CB_IncrementCreateCampaignProgressBar(1);

                int timePause = (int)CB_Numeric_TimePause.Value;
                int randomPauseStart = 0;
                int randomPauseEnd = 0;
                if (CB_CheckBox_RandomTime.Checked)
                {
                    timePause = -1;
                    randomPauseStart = (int)Math.Min(CB_RangeSelector_RandomPause.StartRange, CB_RangeSelector_RandomPause.EndRange);
                    randomPauseEnd = (int)Math.Max(CB_RangeSelector_RandomPause.StartRange, CB_RangeSelector_RandomPause.EndRange);
                }
                int campaignId = _campaignsDb.AddCampaign(campaignName, selectedEmailListId, DateTime.Now, 0,
                    CB_List_SmtpServices.CheckedItems.Count > 1, timePause, CB_CheckBox_SimulationMode.Checked, true,
                    readyContactsCount, randomPauseStart, randomPauseEnd);
                CB_IncrementCreateCampaignProgressBar(1);

                foreach (var service in CB_List_SmtpServices.CheckedItems)
                {
                    _campaignsDb.AddCampaignDeliveryServicesRecord(campaignId, Convert.ToInt32(service.Tag));
                }
                CB_IncrementCreateCampaignProgressBar(1);

                foreach (var template in CB_listview_Templates.CheckedItems)
                {
                    _campaignsDb.AddCampaignTemplate(campaignId, Convert.ToInt32(template.Tag));
                }
                CB_IncrementCreateCampaignProgressBar(1);

                // Column 0 is the header name and sub-item 1 its value.
                foreach (ListViewItem header in CB_ListBox_Headers.Items)
                {
                    _campaignsDb.AddCampaignHeader(campaignId, header.Text, header.SubItems[1].Text);
                }
                CB_IncrementCreateCampaignProgressBar(1);

                // Read back so a campaign that was not stored is reported as a failure.
                if (_campaignsDb.GetCampaign(campaignId) == null)
                {
                    CB_CampaignCreated_Success = false;
                    e.Result = "The campaign could not be saved";
                    return;
                }
                CB_IncrementCreateCampaignProgressBar(1);
            }
            catch (Exception ex)
            {
                //record errorlog and pass the error code to the completion message
                _errorLogDb.RecordErrorLogRecord("CB001", ex.Message);
                CB_CampaignCreated_Success = false;
                e.Result = "Error Creating Campaign (CB001): " + ex.Message;
            }
        }

        /// <summary>
        /// Puts the progress, loading picture and button back. The inputs are cleared only after a
        /// campaign was created, so a refused attempt can be corrected and retried.
        /// </summary>
        private void CB_backgroundWorker_CreateCampaign_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CB_progressBar_CreateCampaign.Visible = false;
            CB_progressBar_CreateCampaign.Value1 = 0;
            CB_PictureBox_Loading.Visible = false;
            CB_Btn_CreateCampaign.Enabled = true;

            // DoWork catches everything, so e.Error is null and e.Result holds the reason of a
            // refusal or failure.
            if (CB_CampaignCreated_Success)
            {
                CB_TxtBx_CampaignName.Text = "";
                CB_TxtBx_CampaignName.Tag = "0";
                foreach (var item in CB_List_SmtpServices.CheckedItems.Cast<ListViewDataItem>().ToList())
                    item.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                foreach (var item in CB_listview_Templates.CheckedItems.Cast<ListViewDataItem>().ToList())
                    item.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                CB_ListBox_Headers.Items.Clear();
                CB_TxtBx_HeaderName.Text = "";
                CB_TxtBx_HeaderValue.Text = "";

                LoadCampaigns(false);
                MessageBox.Show("Campaign Created, you can run it from the Campaigns page", "Create Campaign", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(e.Error == null && e.Result is string reason ? reason : "Campaign Not Created", "Create Campaign", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Tag "0" refuses the name (empty or already used), "1" accepts it. BtnRunCampaign_Click
        /// reads the Tag.
        /// </summary>
        private void CB_TxtBx_CampaignName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var name = CB_TxtBx_CampaignName.Text.Trim();
                CB_TxtBx_CampaignName.Tag = string.IsNullOrWhiteSpace(name) || _campaignsDb.GetCampaignByName(name).Any() ? "0" : "1";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("CB002", ex.Message);
                CB_TxtBx_CampaignName.Tag = "0";
            }
        }

        /// <summary>
        /// Column 0 is the header name and sub-item 1 its value, as the test email and the
        /// campaign creation read them.
        /// </summary>
        private void CB_Btn_AddHeader_Click(object sender, EventArgs e)
        {
            var headerName = CB_TxtBx_HeaderName.Text.Trim();
            var headerValue = CB_TxtBx_HeaderValue.Text.Trim();
            if (headerName.Length == 0 || headerValue.Length == 0)
            {
                MessageBox.Show("Please Enter a Header Name and Value", "Custom Headers", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var headerItem = new ListViewItem(headerName);
            headerItem.SubItems.Add(headerValue);
            CB_ListBox_Headers.Items.Add(headerItem);
            CB_TxtBx_HeaderName.Text = "";
            CB_TxtBx_HeaderValue.Text = "";
        }

        private void CB_Btn_RemoveHeader_Click(object sender, EventArgs e)
        {
            foreach (var item in CB_ListBox_Headers.SelectedItems.Cast<ListViewItem>().ToList())
                CB_ListBox_Headers.Items.Remove(item);
        }

        /// <summary>
        /// The builder's template list follows its category drop-down. Clearing the drop-down
        /// leaves no selection, and then there is nothing to load.
        /// </summary>
        private void CB_DropList_TemplateCategories_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (CB_DropList_TemplateCategories.SelectedIndex >= 0)
                CB_LoadEmailTemplates();
        }

        //END CAMPAIGN BUILDER FUNCTIONS

        /// <summary>
        /// Starts the run worker for the selected waiting campaign. Its DoWork adds 1 to the
        /// loading bar four times.
        /// </summary>
        private void CS_Btn_RunCampaign_Click(object sender, EventArgs e)
        {
            if (CP_backgroundWorker_RunCampaign.IsBusy || CP_List_Campaings.SelectedItems.Count == 0) return;
            if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() != "waiting") return;

            // -1 means no limit; otherwise Count > max - 1 is the same as Count >= max.
            if (Properties.Settings.Default.l_concurrentcampaigns != -1 &&
                NumberOfRunningCampaigns > Properties.Settings.Default.l_concurrentcampaigns - 1)
            {
                MessageBox.Show("You can run a maximum of " + Properties.Settings.Default.l_concurrentcampaigns +
                    " campaigns at the same time in this version, please wait for a running campaign to end then try again",
                    "Run Campaign", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            CP_Progressbar_LoadingCampaign.Maximum = 4;
            CP_Progressbar_LoadingCampaign.Value1 = 0;
            CP_Panel_Loading.Visible = true;
            CP_backgroundWorker_RunCampaign.RunWorkerAsync();
        }

        /// <summary>
        /// Puts a paused (2), finished (3) or stopped (4) campaign back to waiting (0), with its
        /// progress, sent count and both stop flags cleared.
        /// </summary>
        private void CP_Btn_RestartCampaign_Click(object sender, EventArgs e)
        {
            try
            {
                if (CP_List_Campaings.SelectedItems.Count == 0) return;

                int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);
                int selectedItemIndex = CP_List_Campaings.SelectedIndex;
                var campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                if (campaign == null || (campaign.Status != 2 && campaign.Status != 3 && campaign.Status != 4)) return;

                _campaignsDb.UpdateCampaignStatus(0, selectedCampaignId);
                _campaignsDb.UpdateCampaignProgress(0, selectedCampaignId);
                _campaignsDb.UpdateCampaignSentEmails(0, selectedCampaignId);
                _campaignsDb.UpdateCampaignStopFlag(false, selectedCampaignId);
                _campaignsDb.UpdateCampaignStoppingFlag(false, selectedCampaignId);

                LoadCampaigns(false);
                CP_List_Campaings.SelectedIndex = selectedItemIndex;
            }
            catch (Exception ex)
            {   //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("CP004", ex.Message);
                MessageBox.Show("Error Restarting Campaign! (CP004): " + ex.Message, "Restart Campaign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
