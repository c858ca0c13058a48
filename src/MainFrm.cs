using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using MailKit.Net.Smtp;
using MailKit.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SendGrid;
using SuperEmailSender.DB;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {

        // BA_OnStartup 
        private void backgroundWorkerStartup_DoWork(object sender, DoWorkEventArgs e)
        {
            // change status label
            _helpers.InvokeIfRequired(StatusLabelElementLoading, () => StatusLabelElementLoading.Text = "Checking Application License...");

            // Without an entered licence nothing is authenticated or loaded: the status box turns
            // pink and the pages are switched with the arguments false and true.
            if (CheckIfLicenseEntered() == false)
            {
                // change color of text box to red
                _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = Color.LightPink);
                // The status text is set in its own InvokeIfRequired call, separate from the
                // colour change above.
                _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.Text = "No License");

                // This is the only call on this branch that changes which pages are available.
                this.DisableEnablePagesNoLicenseEntered(false, true);
            }
            else
            {
                // get current version
                double currentAppVersion = Double.Parse(Application.ProductVersion.Substring(0, 3));
                // check validation of license
                string userValidateRequest = AuthenticateUser(Properties.Settings.Default.UserEmail, Properties.Settings.Default.UserKey, currentAppVersion);

                // if ERROR -> authentication failed
                if (userValidateRequest == "ERROR")
                {
                    // show message box
                    MessageBox.Show("Authentication Failure, Please Check Your Email and Key, Then Try Again", "Super Email Sender", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // change color of text box to red
                    _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = Color.LightPink);
                    // A plain "ERROR" reply only shows the message and marks the status. No data
                    // is loaded and DisableEnablePagesNoLicenseEntered is not called.
                    _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.Text = "No License");
                }
                else
                {
                    // Any other reply is read as JSON into a dynamic object, whose IsError and
                    // isPremium fields decide the branch below.
                    dynamic userValidateArr = JsonConvert.DeserializeObject(userValidateRequest);

                    // When the parsed result is null, this check is skipped and the success branch
                    // runs. The premium check there is skipped too, so the licence counts as Free.
                    if (userValidateArr != null && (bool)userValidateArr.IsError)
                    {
                        // show error
                        MessageBox.Show("Authentication Failure, Please Check Your Email and Key, Then Try Again", "Super Email Sender", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // change color of text box to red
                        _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = Color.LightPink);
                        // Same visible result as the "ERROR" reply: a message, a pink box and no
                        // loading.
                        _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.Text = "No License");
                    }
                    else
                    {
                        // change color of text box to green
                        _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.BackColor = Color.LightGreen);

                        // check if need update
                        bool appNeedUpdate = true;

                        // check if premium
                        if (userValidateArr != null && (bool)userValidateArr.isPremium)
                        {
                            // change settings
                            Properties.Settings.Default.l_isPremium = true;

                            // change label
                            _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.Text = "Premium");
                            // Premium licences pass false as the second argument to
                            // DisableEnablePagesNoLicenseEntered at the end of start-up.
                            appNeedUpdate = false;
                        }
                        else
                        {
                            // change settings
                            Properties.Settings.Default.l_isPremium = false;

                            // change label text
                            _helpers.InvokeIfRequired(this.ST_Txt_LicenseStatus, () => this.ST_Txt_LicenseStatus.Text = "Free");
                            // Free licences, including a null parse result, pass true instead.
                            appNeedUpdate = true;
                        }

                        // hide update button
                        _helpers.InvokeIfRequired(this.MainBtnUpdate, () => this.MainBtnUpdate.Visibility = ElementVisibility.Collapsed);
                        // The update button and its label are hidden for both licence kinds.
                        _helpers.InvokeIfRequired(this.Main_Lbl_UpdateAvailable, () => this.Main_Lbl_UpdateAvailable.Visibility = ElementVisibility.Collapsed);

                        // clear all data
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Cleaning data...");
                        // Campaign and list files are cleaned before any campaign or list is
                        // loaded below.
                        this.CleanCampaignFiles();
                        this.CleanListsFiles();

                        // load smtp servers
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Loading Delivery Services...");
                        // Delivery services are loaded before templates, lists and campaigns.
                        this.LoadSmtpServers();

                        // emails templates
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Loading Templates...");
                        // Categories are loaded before the templates, in this fixed order.
                        this.LoadEmailCategories();
                        // Templates are loaded with the argument false.
                        this.LoadEmailTemplates(false);
                        // CB_LoadEmailTemplates runs after LoadEmailTemplates.
                        this.CB_LoadEmailTemplates();

                        // load emails lists
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Preparing Email Lists...");
                        // The same lists are loaded into three pages: the list manager, the
                        // campaign builder and the unsubscribers page.
                        this.LoadListsInListManager();
                        this.LoadListsInCampaignBuilder();
                        this.LoadListsInUnSubscribersPage();

                        // get un subscribes
                        var unSubscribesCount = _unSubscribesDb.GetUnSubscribedContacts().Count();

                        // Syncing unsubscribers at start-up depends on a saved setting. When it is
                        // off, only the local records are used.
                        if (Properties.Settings.Default.unSubscribes_OnStartup)
                        {
                            // SyncUnSubscribers runs after the lists are loaded and before the
                            // campaigns.
                            this.SyncUnSubscribers();
                        }

                        // campaigns
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Loading Campaigns...");
                        // Campaigns are loaded with the argument true.
                        this.LoadCampaigns(true);

                        // settings
                        _helpers.InvokeIfRequired(this.StatusLabelElementLoading, () => this.StatusLabelElementLoading.Text = "Loading Application Settings...");
                        // The parsed licence reply, which may be null, goes to
                        // LoadSettingsByLicense.
                        this.LoadSettingsByLicense(userValidateArr);
                        // Saved settings load after the licence-based settings, so they are
                        // applied last.
                        this.LoadSavedSettings();

                        // enable pages
                        this.DisableEnablePagesNoLicenseEntered(true, appNeedUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when DoWork ends. If DoWork threw, e.Error holds the exception.
        /// </summary>
        private void backgroundWorkerStartup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The status label and loading animation are hidden on success and on failure alike.
            this.StatusLabelElementLoading.Visibility = ElementVisibility.Collapsed;
            this.Main_labelStatusLoadingGif.Visibility = ElementVisibility.Collapsed;

            // A failure of the start-up work is logged and shown; the work pages stay as it left them.
            if (e.Error != null)
            {
                // The exception message is logged under code MAIN003, the same code shown to the
                // user.
                _errorLogDb.RecordErrorLogRecord("MAIN003", e.Error.Message);
                MessageBox.Show("Error Starting The Application (" + e.Error.Message + ") Error Code: MAIN003", "Super Email Sender", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The settings page is enabled in every outcome, including when there is no licence.
            _helpers.InvokeIfRequired(this, () => this.radPageViewPageST.Enabled = true);
        }
    }
}
