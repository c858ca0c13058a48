/*
 * Handlers on the main form that start, stop, delete and archive mail campaigns, manage the
 * delivery service list, enforce the selection limits in the campaign builder and load template
 * categories. Starting a campaign runs on a BackgroundWorker: it marks the campaign as running in
 * _campaignsDb, hands it to a new SendCampaignThread on its own Thread, and stores that object in
 * the list item's Tag. Stopping sets a stop flag in the database and then polls the campaign
 * record until it is no longer running. The campaign list identifies each campaign by its item
 * Text (parsed as the Id) and its state by the lower-cased text of SubItems[1]. Delivery services
 * are tracked by the Tag holding the service Id and by column 1 holding the service type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using SuperEmailSender.DB;
using System.IO.Compression;
using SuperEmailSender.classes;
using SuperEmailSender.Forms;
using SuperEmailSender.Properties;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        //START CAMPAIGNS FUNCTIONS OR USER INTERFACE INTERACTION 

        private void CP_IncrementCampaignProgressBar(int value)
        {
            // Each call adds value to the bar's current Value1. The run worker calls this four
            // times with 1, so a bar that starts at 0 ends at 4 once the campaign thread has been
            // launched.
            _helpers.InvokeIfRequired(CP_Progressbar_LoadingCampaign, () =>
            {
                CP_Progressbar_LoadingCampaign.Value1 += value;
            });
        }

        /// <summary>
        /// DoWork runs off the UI thread, which is why the control writes below go through
        /// _helpers.InvokeIfRequired. The selected item's Text must parse as an int campaign Id,
        /// and a selection must exist, or int.Parse or SelectedItem throws here.
        /// </summary>
        private void CP_backgroundWorker_RunCampaign_DoWork(object sender, DoWorkEventArgs e)
        {
            int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);
            int selectedEmailListId = _campaignsDb.GetCampaign(selectedCampaignId).ListId;
            int selectedItemIndex = CP_List_Campaings.SelectedIndex;
            // The recipient count is taken as the number of ready contacts in the campaign's list
            // at start time and saved before the campaign is read back, so the Campaign object
            // handed to the thread already carries that count.
            int readyContactsCount = _listsDb.GetReadyContactsByEmailList(selectedEmailListId).Count();

            _campaignsDb.UpdateCampaignRecipientsCount(readyContactsCount, selectedCampaignId);
            DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);

            CP_IncrementCampaignProgressBar(1);

            // Status 1 is the value the stop worker waits on, so from this point a stop request
            // blocks until the sending side changes it.
            _campaignsDb.UpdateCampaignStatus(1, selectedCampaignId);// update status to running

            CP_IncrementCampaignProgressBar(1);

            // Reloading the list can rebuild or reselect its items, so the index captured before
            // the status change is restored just after.
            LoadCampaigns(false);
            CP_IncrementCampaignProgressBar(1);

            _helpers.InvokeIfRequired(CP_List_Campaings, () =>
            {
                CP_List_Campaings.SelectedIndex = selectedItemIndex;
            });

            // The counter goes up once per started campaign; HideCampaignRunningLabel only
            // collapses the label again when it reads 0.
            NumberOfRunningCampaigns++;
            _helpers.InvokeIfRequired(Main_Label_CampaingsActive, () =>
            {
                Main_Label_CampaingsActive.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            });

            // The SendCampaignThread object is kept in the selected list item's Tag so that other
            // code can reach the running instance through the list.
            var campaignThread = new SendCampaignThread();
            _helpers.InvokeIfRequired(CP_List_Campaings, () =>
            {
                CP_List_Campaings.SelectedItem.Tag = campaignThread;
            });

            // The campaign is sent on a separate Thread rather than in this worker, so the worker
            // finishes and RunWorkerCompleted hides the loading panel while sending continues.
            var campaignThreadObj = new Thread(() => campaignThread.StartCampaignThread(campaign));
            campaignThreadObj.Start();
            // A one-second pause before the last progress step, so the loading panel stays up
            // briefly after the thread is launched.
            Thread.Sleep(1000);
            CP_IncrementCampaignProgressBar(1);
        }

        private void CP_backgroundWorker_RunCampaign_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns, so the panel can be hidden directly.
            CP_Panel_Loading.Visible = false;
        }

        //used by the Thread to update the progress bar values
        public void refreshCampaignStatus(bool isFinished)
        {
            // Any exception is logged under CP002 and shown in a message box, so a failure during
            // a status refresh does not escape to the caller.
            try
            {
                if (CP_List_Campaings.SelectedItems.Count > 0)
                {
                    // Only a selected item whose status column reads "running" (any letter case)
                    // is refreshed. For other items the bar and sent label keep whatever the
                    // selection handler last put there.
                    if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "running")
                    {
                        int selectedCampaingId = int.Parse(CP_List_Campaings.SelectedItem.Text);
                        // The campaign is read fresh from the database on each call, so the bar
                        // and the "sent / recipients" label reflect the latest stored
                        // PercentageFinish, SentEmails and Recipients, e.g. 250 of 1000 shows "250
                        // / 1000".
                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaingId);

                        _helpers.InvokeIfRequired(CP_progressBar, () =>
                        {
                            CP_progressBar.Value1 = campaign.PercentageFinish;
                        });

                        _helpers.InvokeIfRequired(Em_Lbl_Sent, () =>
                        {
                            Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                        });

                        if (isFinished)
                        {
                            // When the run has finished, the list is reloaded between BeginUpdate
                            // and EndUpdate and the previous index is selected again, so the same
                            // row stays selected after the reload.
                            int selectedItemIndex = CP_List_Campaings.SelectedIndex;
                            _helpers.InvokeIfRequired(CP_List_Campaings, () =>
                            {
                                CP_List_Campaings.BeginUpdate();  
                            });
                           
                            LoadCampaigns(false);
                            _helpers.InvokeIfRequired(CP_List_Campaings, () =>
                            {
                                CP_List_Campaings.EndUpdate();
                            });
                            
                            _helpers.InvokeIfRequired(CP_List_Campaings, () =>
                            {
                                CP_List_Campaings.SelectedIndex = selectedItemIndex;
                            });
                           
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("CP002", ex.Message);
                MessageBox.Show("Error Loading values! (CP002): " + ex.Message, "Campaign Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void HideCampaignRunningLabel()
        {
            // Only hides the label; whoever calls this must have already lowered
            // NumberOfRunningCampaigns for the count to reach 0.
            if (NumberOfRunningCampaigns == 0)  
            {
                _helpers.InvokeIfRequired(Main_Label_CampaingsActive, () =>
                {
                    Main_Label_CampaingsActive.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                });
            }
        }
        /// <summary>
        /// Sets the campaign buttons from the selected item's status text and shows that campaign's
        /// progress and sent count. Each status enables a fixed set: running allows Stop only;
        /// waiting allows Run, Archive and Delete; stopped and finished allow Archive and Restart;
        /// paused allows Restart and Stop. A status text matching none of these leaves the buttons
        /// and progress as they were.
        /// </summary>
        private void CP_List_Campaings_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                if (CP_List_Campaings.SelectedItems.Count > 0)
                {
                    int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);

                    // The status column text is lower-cased before comparing, so "Running" and
                    // "RUNNING" both match.
                    if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "running")
                    {
                        // Run, Restart, Archive and Delete are all blocked while sending is in
                        // progress; only Stop stays usable.
                        CS_Btn_RunCampaign.Enabled = false;
                        CP_Btn_RestartCampaign.Enabled = false;
                        CP_Btn_ArchiveCampaign.Enabled = false;
                        CP_Btn_Delete.Enabled = false;
                        CP_Btn_Stop.Enabled = true;
                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                        CP_progressBar.Value1 = campaign.PercentageFinish;
                        Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                    }
                    else if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "waiting")
                    {
                        // Waiting is the only status that enables Run and Delete.
                        CS_Btn_RunCampaign.Enabled = true;
                        CP_Btn_ArchiveCampaign.Enabled = true;
                        CP_Btn_Delete.Enabled = true;
                        CP_Btn_RestartCampaign.Enabled = false;
                        CP_Btn_Stop.Enabled = false;

                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                        CP_progressBar.Value1 = campaign.PercentageFinish;
                        Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                    }
                    else if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "stopped")
                    {
                        // A stopped campaign can be archived or restarted but not run again
                        // directly or deleted.
                        CS_Btn_RunCampaign.Enabled = false;
                        CP_Btn_ArchiveCampaign.Enabled = true;
                        CP_Btn_RestartCampaign.Enabled = true;
                        CP_Btn_Delete.Enabled = false;
                        CP_Btn_Stop.Enabled = false;
                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                        CP_progressBar.Value1 = campaign.PercentageFinish;
                        Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                    }
                    else if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "paused")
                    {
                        // Paused keeps Stop enabled, so a paused campaign can still be stopped,
                        // and allows Restart, but not Archive or Delete.
                        CS_Btn_RunCampaign.Enabled = false;
                        CP_Btn_ArchiveCampaign.Enabled = false;
                        CP_Btn_RestartCampaign.Enabled = true;
                        CP_Btn_Delete.Enabled = false;
                        CP_Btn_Stop.Enabled = true;
                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                        CP_progressBar.Value1 = campaign.PercentageFinish;
                        Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                    }
                    else if (CP_List_Campaings.SelectedItem.SubItems[1].ToString().ToLower() == "finished")
                    {
                        // Finished matches stopped: Archive and Restart only.
                        CS_Btn_RunCampaign.Enabled = false;
                        CP_Btn_ArchiveCampaign.Enabled = true;
                        CP_Btn_RestartCampaign.Enabled = true;
                        CP_Btn_Delete.Enabled = false;
                        CP_Btn_Stop.Enabled = false;
                        DbWrapperCampaigns.Campaign campaign = _campaignsDb.GetCampaign(selectedCampaignId);
                        CP_progressBar.Value1 = campaign.PercentageFinish;
                        Em_Lbl_Sent.Text = campaign.SentEmails.ToString() + " / " + campaign.Recipients.ToString();
                    }

                }
                else
                {
                    // With nothing selected, every action button is disabled and the progress
                    // display is reset to 0 and "0 / 0".
                    CS_Btn_RunCampaign.Enabled = false;
                    CP_Btn_RestartCampaign.Enabled = false;
                    CP_Btn_ArchiveCampaign.Enabled = false;
                    CP_Btn_Delete.Enabled = false;
                    CP_Btn_Stop.Enabled = false;
                    this.CP_progressBar.Value1 = 0;
                    this.Em_Lbl_Sent.Text = "0 / 0";
                }
               
            }
            catch(Exception ex)
            { 
                //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("CP001", ex.Message);
                // Errors here are logged under CP001, separate from the CP002 code used by
                // refreshCampaignStatus.
                MessageBox.Show("Error Loading values! (CP001): " + ex.Message, "Campaign Status", MessageBoxButtons.OK, MessageBoxIcon.Error);  
            }
        }

        private void CP_backgroundWorker_StopCampaign_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enables the list that CP_Btn_Stop_Click disabled, so the user can change the
            // selection again once the stop has completed.
            CP_List_Campaings.Enabled = true;
            CP_lbl_StopCampaign.Visible = false;
        }

        private void CP_backgroundWorker_StopCampaign_DoWork(object sender, DoWorkEventArgs e)
        {
            // The Id and status are read before the stop flag is set. A campaign that is not
            // running (status other than 1) skips the first wait loop and goes straight to waiting
            // on the stopping flag.
            int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);
            int campaignStatus = _campaignsDb.GetCampaign(selectedCampaignId).Status;

            // Setting StoppingFlag in the database is the stop request; this worker never stops
            // the thread itself but polls the record until the flag and status change.
            _campaignsDb.UpdateCampaignStopFlag(true, selectedCampaignId);
            
            // wait if campaign thread is running doing some stuff
            while (campaignStatus == 1)
            {
                // The Id is parsed again from the current selection on each pass. The click
                // handler disables the list before starting this worker, which keeps that
                // selection on the same campaign while polling.
                campaignStatus = _campaignsDb.GetCampaign(int.Parse(CP_List_Campaings.SelectedItem.Text)).Status;
                Thread.Sleep(500);
            }
            //wait until the stopping flag has been cleared
            while (_campaignsDb.GetCampaign(selectedCampaignId).StoppingFlag == true)
            {
                // Polls every half second until the stored StoppingFlag reads false, so the worker
                // only completes after the flag has been cleared.
                Thread.Sleep(500);  
            }
        }
        private void CP_Btn_Stop_Click(object sender, EventArgs e)
        {
            // A second click while the stop worker still waits for the campaign to end does nothing.
            if (CP_List_Campaings.SelectedItems.Count > 0 && !CP_backgroundWorker_StopCampaign.IsBusy)
            {
                // The list is disabled first so the selection, which the stop worker reads by Id,
                // cannot change until RunWorkerCompleted enables it again.
                CP_List_Campaings.Enabled = false;
                CP_Btn_Stop.Enabled = true;
                CP_lbl_StopCampaign.Visible = true;
                CP_backgroundWorker_StopCampaign.RunWorkerAsync();
            }
        }
      
        /// <summary>
        /// Deletes the campaign record and then its delivery service links, templates and headers
        /// by the same Id, after a Yes confirmation, and reloads the list. The selection handler
        /// only enables this button for waiting campaigns. Errors are logged as CP006.
        /// </summary>
        private void CP_Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (CP_List_Campaings.SelectedItems.Count > 0)
                {
                    if (MessageBox.Show("Are you sure you want to delete the selected campaign?", "Delete Campaign", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);
                        //delete campaign with all campaign headers
                        _campaignsDb.DeleteCampaign(selectedCampaignId);
                        _campaignsDb.DeleteCampaignDeliveryServices(selectedCampaignId);
                        _campaignsDb.DeleteCampaignTemplates(selectedCampaignId);
                        _campaignsDb.DeleteCampaignHeaders(selectedCampaignId);
                        LoadCampaigns(false);
                    }
                }
            }
            catch (Exception ex)
            { //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("CP006", ex.Message);
                MessageBox.Show("Error Deleting Campaigns! (CP006): " + ex.Message, "Delete Campaign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Archives the selected campaign after confirmation and reloads the list. Per the prompt
        /// text, the campaign stays reachable from the Logs section. Errors are logged as CP005.
        /// </summary>
        private void CP_Btn_ArchiveCampaign_Click(object sender, EventArgs e)
        {
            try
            {
                if (CP_List_Campaings.SelectedItems.Count > 0)
                {
                    if (MessageBox.Show("Are you sure you want to archive the selected campaign? You will still be able to access from the Logs Section.", "Archive Campaign", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        int selectedCampaignId = int.Parse(CP_List_Campaings.SelectedItem.Text);
                        //archive the campaign
                        _campaignsDb.ArchiveCampaign(selectedCampaignId);
                        LoadCampaigns(false);
                    }
                }
            }
            catch (System.Exception ex)
            { //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("CP005", ex.Message);
                MessageBox.Show("Error Archiving Campaigns! (CP005): " + ex.Message, "Archive Campaign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CP_Btn_Refresh_Click(object sender, EventArgs e)
        {
            LoadCampaigns(false);   
        }

        //END CAMPAIGNS FUNCTIONS OR USER INTERFACE INTERACTION

        private void LoadSmtpServers()
        {
            // Rebuilds both the delivery service manager list and the builder's service picker
            // from _smtpDb. Both lists are cleared first, so repeated calls do not duplicate rows.
            // The row layout is: Tag = service Id, then columns name, type, from address, from
            // name, reply-to and total sent.
            try
            {
                _helpers.InvokeIfRequired(radListViewSMTPs, () =>
                {
                    radListViewSMTPs.Items.Clear();
                });

                _helpers.InvokeIfRequired(CB_List_SmtpServices, () =>
                {
                    CB_List_SmtpServices.Items.Clear();
                });

                IEnumerable<DeliveryService> services = _smtpDb.GetAllDeliveryServices();

                foreach (DeliveryService s in services)
                {
                    // The service Id goes in Tag. The edit and delete handlers cast it back with
                    // (int), so it must stay an int.
                    ListViewDataItem serviceItem = new ListViewDataItem
                    {
                        Tag = s.Id,
                        ImageIndex = 0
                    };

                    serviceItem.SubItems.Add(s.FriendlyName);
                    serviceItem.SubItems.Add(s.ServiceType);
                    serviceItem.SubItems.Add(s.FromAddress);
                    serviceItem.SubItems.Add(s.FromName);
                    serviceItem.SubItems.Add(s.ReplyTo);
                    // TotalSent is formatted with InvariantCulture, so the figure has the same
                    // digits and separators whatever the user's regional settings.
                    serviceItem.SubItems.Add(s.TotalSent.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    _helpers.InvokeIfRequired(radListViewSMTPs, () =>
                    {
                        radListViewSMTPs.Items.Add(serviceItem);
                    });

                    //campaign wizard Delivery Services Selection List
                    ListViewDataItem builderServiceItem = new ListViewDataItem
                    {
                        Tag = s.Id,
                        ImageIndex = 0
                    };
                    // A separate item object is built for the builder list with the same Tag and
                    // columns, so the two lists never share one item instance.
                    builderServiceItem.SubItems.Add(s.FriendlyName);
                    builderServiceItem.SubItems.Add(s.ServiceType);
                    builderServiceItem.SubItems.Add(s.FromAddress);
                    builderServiceItem.SubItems.Add(s.FromName);
                    builderServiceItem.SubItems.Add(s.ReplyTo);
                    builderServiceItem.SubItems.Add(s.TotalSent.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    _helpers.InvokeIfRequired(CB_List_SmtpServices, () =>
                    {
                        CB_List_SmtpServices.Items.Add(builderServiceItem);
                    });
                }
            }
            catch (Exception ex)
            {   //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("DS005", ex.Message);
                // On failure the lists may be left partly filled. The error is logged as DS005 and
                // a generic message is shown without the exception text.
                MessageBox.Show("Error Loading Delivery Services (DS005), please contact support", "Load Delivery Services", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void radButtonRefreshSMTPs_Click(object sender, EventArgs e)
        {
            LoadSmtpServers();
        }
        private void radButtonAddSMTP_Click(object sender, EventArgs e)
        {
            //check for edition limit first (if its 1 only - in free version) - only one can be added
            if (Settings.Default.l_smtpCount != -1)
            {
                // A limit of -1 in settings means no cap. Otherwise the current row count is
                // compared against it, e.g. a limit of 1 with one service already listed blocks
                // adding another.
                if (radListViewSMTPs.Items.Count >= Settings.Default.l_smtpCount)
                {
                    MessageBox.Show("You can add a maximum of " + Settings.Default.l_smtpCount.ToString() + " Servers in this version, Contact Support for more Info.", "SMTP Servers Limit", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            bool gmailDisable = false;
            // If any existing row's type column reads "gmail" in lower case, that option is
            // disabled in the selection form, so at most one service of that type is added from
            // here.
            if (radListViewSMTPs.Items.Any(item => item[1].ToString().ToLower() == "gmail"))
            {
                gmailDisable = true;
            }

            SmtpServiceSelectFrm frm = new SmtpServiceSelectFrm() { showAds = _showAds, DisableGoogle = gmailDisable };
            frm.ShowDialog();
            // The list is reloaded after the dialog closes whether or not a service was added, so
            // the rows pick up any new service.
            LoadSmtpServers();
        }
        private void radButtonEditSMTP_Click(object sender, EventArgs e)
        {
            if (radListViewSMTPs.SelectedItems.Count > 0)
            {

                // Column 1 is cast to DeliveryServiceType to choose which edit form opens. Each
                // form gets the type-specific record Id, looked up through the parent service Id
                // in Tag, plus the parent Id itself. At most one of these type checks matches a
                // given row.
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Smtp)
                {
                    int selectedServerId = _smtpDb.GetSmtpServerByParentId((int)radListViewSMTPs.SelectedItem.Tag).Id;
                    AddServerFrm editForm = new AddServerFrm { IsEditing = true, ServerId = selectedServerId, DeliveryServiceId = (int)radListViewSMTPs.SelectedItem.Tag };
                    editForm.ShowDialog();
                }
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.AmazonSes)
                {
                    int selectedServerId = _smtpDb.GetSesServiceByParentId((int)radListViewSMTPs.SelectedItem.Tag).Id; 
                    AddAmazonSesForm editForm = new AddAmazonSesForm { IsEditing = true, SesId = selectedServerId, DeliveryServiceId = (int)radListViewSMTPs.SelectedItem.Tag };
                    editForm.ShowDialog();
                }
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.SendGrid)
                {
                    int selectedServerId = _smtpDb.GetSendGridServiceByParentId((int)radListViewSMTPs.SelectedItem.Tag).Id;
                    AddSendGridForm editForm = new AddSendGridForm {IsEditing = true, SendGridId = selectedServerId, DeliveryServiceId = (int)radListViewSMTPs.SelectedItem.Tag };
                    editForm.ShowDialog();
                }

                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Postal)
                {
                    int selectedServerId = _smtpDb.GetPostalServiceByParentId((int)radListViewSMTPs.SelectedItem.Tag).Id;
                    AddPostalApiFrm editForm = new AddPostalApiFrm { IsEditing = true, PostalId = selectedServerId, DeliveryServiceId = (int)radListViewSMTPs.SelectedItem.Tag };
                    editForm.ShowDialog();
                }
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Gmail)
                {
                    int selectedServerId = _smtpDb.GetGsuiteServiceByParentId((int)radListViewSMTPs.SelectedItem.Tag).Id;
                    AddGsuiteFrm editForm = new AddGsuiteFrm { IsEditing = true, GsuiteId = selectedServerId, DeliveryServiceId = (int)radListViewSMTPs.SelectedItem.Tag };
                    editForm.ShowDialog();
                }
            }
                
            // Reloads the list even when nothing was selected or the dialog was cancelled.
            LoadSmtpServers();
        }

        private void radButtonDeleteSMTP_Click(object sender, EventArgs e)
        {
            try
            {
                if (radListViewSMTPs.SelectedItems.Count == 0)
                {
                    return;
                }

                if (MessageBox.Show("Are you sure you want to delete the selected Delivery Service?", "Delete Delivery Service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes) return;
                // After the confirmation, the service Id is taken from Tag and checked against the
                // delivery services of all waiting and active campaigns. If any of them uses it,
                // deletion is refused.
                int selectedServiceId = (int)radListViewSMTPs.SelectedItem.Tag;
                IEnumerable<DbWrapperCampaigns.Campaign> campaigns = _campaignsDb.GetWaitingActiveCampaignsList();
                // SelectMany flattens the service lists of every waiting or active campaign, and
                // Any stops at the first match. For example, service 7 linked to any waiting
                // campaign makes inUse true.
                bool inUse = campaigns.SelectMany(campaign => _campaignsDb.GetCampaignDeliveryServices(campaign.Id)).Any(service => service.Id == selectedServiceId);

                if (inUse) // if there's Campaing using it , don't delete!
                {
                    MessageBox.Show("This Delivery Services is attached to an Active/Waiting Campaign! You can't delete", "Delete Delivery Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //delete from list and servers table
                _smtpDb.DeleteDeliveryService(selectedServiceId);

                // After the parent delivery service row is removed, the type-specific record is
                // looked up by the parent Id and deleted for the three types handled here.
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Smtp)
                {
                    _smtpDb.DeleteSMTP(_smtpDb.GetSmtpServerByParentId(selectedServiceId).Id);
                }
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Gmail)
                {
                    _smtpDb.DeleteGsuiteService(_smtpDb.GetGsuiteServiceByParentId(selectedServiceId).Id);
                }
                if ((DeliveryServiceType)radListViewSMTPs.SelectedItem[1] == DeliveryServiceType.Postal)
                {
                    _smtpDb.DeletePostalService(_smtpDb.GetPostalServiceByParentId(selectedServiceId).Id);
                }

                LoadSmtpServers();

            }
            catch (System.Exception ex)
            {   //record errorlog and show error message with error code
                // Errors are logged as DS004, and the exception text is shown to the user.
                _errorLogDb.RecordErrorLogRecord("DS004", ex.Message);
                MessageBox.Show("Error Deleting Delivery Service (DS004): " + ex.Message, "Delete Delivery Service Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void CB_listview_Templates_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            //free version can select 1 template only (all templates will rotate in the paid version)
            if (CB_listview_Templates.CheckedItems.Count > 1)
            {
                // Runs after the check state changes. When a second template becomes checked and
                // the template rotation setting is off, the item that was just checked is turned
                // off again. For example, one checked template plus a new check gives a count of
                // 2, so the new one reverts.
                if (!Settings.Default.l_templateRotation)
                {
                    MessageBox.Show("You can select 1 Template Only in the Free Version, Template Rotation is available in the premium version Only", "Template Rotation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Item.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                }
            }
        }

        private void CB_List_SmtpServices_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            //without rotation in the licence, 1 delivery service only can be selected
            if (CB_List_SmtpServices.CheckedItems.Count > 1)
            {
                // Same rule as for templates, driven by the delivery service rotation setting:
                // with it off, checking a second service unchecks the one just checked.
                if (!Settings.Default.l_smtpRotation)
                {
                    MessageBox.Show("You can select 1 Delivery Service Only in the Free Version, Delivery Service Rotation is available in the premium version Only", "Delivery Service Rotation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Item.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                }
            }
        }

         private void TP_Combo_templateCategories_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Changing the category reloads the templates shown for it.
            LoadEmailTemplates(false);
        }

        private void TP_Btn_AddCategory_Click(object sender, EventArgs e)
        {
            // InputBox returns an empty string when the dialog is cancelled or left blank, so only
            // a non-empty name is added. The categories are reloaded either way.
            string name = Microsoft.VisualBasic.Interaction.InputBox("Category Name", "Add Category", "New Category");
            if (name.Length > 0)
            {
                _templateDb.AddCategory(name);
            }
            LoadEmailCategories();
        }

        //Templates Manager functions
        //Functions for Template Categories

        private void LoadEmailCategories()
        {
            // Fills both category lists, the template manager combo and the builder drop list,
            // from the same query. Each gets its own item with the category name as Text and the
            // Id as Tag. Errors are logged as T003.
            try
            {
                _helpers.InvokeIfRequired(TP_Combo_templateCategories, () =>
                {
                    TP_Combo_templateCategories.Items.Clear();
                });
                _helpers.InvokeIfRequired(CB_DropList_TemplateCategories, () =>
                {
                    CB_DropList_TemplateCategories.Items.Clear();
                });

                // ToArray runs the query once, so the loop and the later Any check use the same
                // results without reading the database a second time.
                var templateCategories = _templateDb.GetAllCategories().ToArray();

                foreach (DbWrapperTemplates.TemplateCategory t in templateCategories)
                {
                    // Two item objects are made per category, so each list holds its own instance.
                    RadListDataItem categoryItem = new RadListDataItem { Text = t.CategoryName, Tag = t.Id };
                    RadListDataItem builderCategoryItem = new RadListDataItem { Text = t.CategoryName, Tag = t.Id };

                    _helpers.InvokeIfRequired(TP_Combo_templateCategories, () =>
                    {
                        TP_Combo_templateCategories.Items.Add(categoryItem);
                    });

                    _helpers.InvokeIfRequired(CB_DropList_TemplateCategories, () =>
                    {
                        CB_DropList_TemplateCategories.Items.Add(builderCategoryItem);
                    });
                }
                
                // The first category is selected in both lists only when at least one exists. With
                // no categories, both lists stay empty with nothing selected.
                if(templateCategories.Any())
                {
                    _helpers.InvokeIfRequired(TP_Combo_templateCategories, () =>
                    {
                        TP_Combo_templateCategories.SelectedIndex = 0;
                    });
                    _helpers.InvokeIfRequired(CB_DropList_TemplateCategories, () =>
                    {
                        CB_DropList_TemplateCategories.SelectedIndex = 0;
                    });
                }
                
            }
            catch (System.Exception ex)
            {   //record errorlog and show error message with error code
                _errorLogDb.RecordErrorLogRecord("T003", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:T003", "Error Loading Template Categories", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
