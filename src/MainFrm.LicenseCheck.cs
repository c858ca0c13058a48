/*
 * Checks the user's license on a background worker and sets up the main form from the result. The
 * DoWork handler first saves the entered email and key. It then either marks the app unlicensed,
 * reports an authentication or update failure, or, on a usable server reply, shows Premium or Free
 * and loads campaign, list, template, delivery-service and settings data in a fixed sequence.
 * Control changes made from DoWork are handed to _helpers.InvokeIfRequired together with the
 * target control, since DoWork runs off the UI thread. The completed handler then restores the
 * loading picture, check button and page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SuperEmailSender.Properties;
using Newtonsoft.Json;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        #region Form's Events

        /// <summary>
        /// Handles three cases: no license entered; a failed reply, meaning the literal "ERROR" or
        /// a JSON object with IsError set; and a usable reply. Only the usable reply loads data and
        /// enables pages by license type.
        /// </summary>
        private void backgroundWorkerLicense_DoWork(object sender, DoWorkEventArgs e)
        {
            // The typed email and key are persisted before the check, so they are kept even when
            // authentication fails.
            Settings.Default.UserEmail = ST_Txt_Email.Text;
            Settings.Default.UserKey = ST_Txt_Key.Text;
            Settings.Default.Save();

            // Stays true unless the server reports premium, so every non-premium path counts as
            // free.
            var isUserFree = true;

            //Checking if no license entered and making the app FREE
            if (CheckIfLicenseEntered() == false)
            {
                _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.BackColor = Color.LightPink; });
                _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"No License"; });
                // No server call is made on this path; compare the call with true and isUserFree
                // after a successful check.
                DisableEnablePagesNoLicenseEntered(false, true);
            }
            else
            {
                var currentVersion =
                    double.Parse(Application.ProductVersion.Substring(0, 3), CultureInfo.InvariantCulture);

                // The version is sent along with the credentials, and a reply with ErrorId 1 below
                // is treated as a required update.
                var serverResponse = AuthenticateUser(Settings.Default.UserEmail, Settings.Default.UserKey, currentVersion);

                // The plain string "ERROR" is tested before any JSON parsing, so this reply is
                // never deserialized.
                if (serverResponse == "ERROR")
                {
                    MessageBox.Show("Authentication Failure, Please Check Your Email and Key, Then Try Again", @"Super Email Sender", 
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.BackColor = Color.LightPink; });
                    _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"No License"; });
                }
                else
                {
                    // dynamic lets IsError, ErrorId and isPremium be read at run time without a
                    // declared reply type.
                    dynamic session = JsonConvert.DeserializeObject(serverResponse);

                    // If the reply deserializes to null, this test is false and the success branch
                    // runs, where the null check on isPremium sends the user to Free.
                    if (session != null && session.IsError)
                    {
                        // ErrorId 1 means the running version must be updated: the update label
                        // and button are shown and the status reads Requires Update. Any other
                        // ErrorId is reported as an authentication failure.
                        if(session.ErrorId == 1)
                        {
                            _helpers.InvokeIfRequired(Main_Lbl_UpdateAvailable, delegate { Main_Lbl_UpdateAvailable.Visibility = ElementVisibility.Visible; });
                            _helpers.InvokeIfRequired(MainBtnUpdate, delegate { MainBtnUpdate.Visibility = ElementVisibility.Visible; });

                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.BackColor = Color.LightPink; });
                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"Requires Update"; });
                            MessageBox.Show("There is a New Version of Super Email Sender, You MUST Update!", @"Super Email Sender", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("Authentication Failure, Please Check Your Email and Key, Then Try Again", @"Super Email Sender", 
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.BackColor = Color.LightPink; });
                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"No License"; });
                        }
                    }
                    else
                    {
                        // Green marks any successful check, premium or free.
                        _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.BackColor = Color.LightGreen; });

                        if (session != null && session.isPremium)
                        {
                            // Stored in settings as well as in the local isUserFree flag.
                            Settings.Default.l_isPremium = true;
                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"Premium"; });
                            isUserFree = false;
                        }
                        else
                        {
                            Settings.Default.l_isPremium = false;
                            _helpers.InvokeIfRequired(ST_Txt_LicenseStatus, delegate { ST_Txt_LicenseStatus.Text = @"Free"; });
                            isUserFree = true;
                        }

                        // Hidden here because an earlier check may have shown them on the
                        // update-required path.
                        _helpers.InvokeIfRequired(MainBtnUpdate, delegate { MainBtnUpdate.Visibility = ElementVisibility.Hidden; });
                        _helpers.InvokeIfRequired(Main_Lbl_UpdateAvailable, delegate { Main_Lbl_UpdateAvailable.Visibility = ElementVisibility.Hidden; });

                        //Cleanning the Data
                        _helpers.InvokeIfRequired(StatusLabelElementLoading, delegate { StatusLabelElementLoading.Text = @"Cleaning data..."; });

                        // Cleaning runs before any loading, and the status label is set before
                        // each group so the user can see which step is in progress.
                        CleanCampaignFiles();
                        CleanListsFiles();
                    
                        //Loading SMTP Servers
                        _helpers.InvokeIfRequired(StatusLabelElementLoading, delegate { StatusLabelElementLoading.Text = @"Loading Delivery Services..."; });
                        LoadSmtpServers();

                        //Loading Templates
                        _helpers.InvokeIfRequired(StatusLabelElementLoading, delegate { StatusLabelElementLoading.Text = @"Loading Templates..."; });

                        LoadEmailCategories();

                        LoadEmailTemplates(false);
                        CB_LoadEmailTemplates();
                       
                        //Preparing Email Lists
                        _helpers.InvokeIfRequired(StatusLabelElementLoading, delegate { StatusLabelElementLoading.Text = @"Preparing Email Lists..."; });

                        LoadListsInListManager();
                        LoadListsInCampaignBuilder();

                        //Loading Campaigns
                        _helpers.InvokeIfRequired(StatusLabelElementLoading, delegate { StatusLabelElementLoading.Text = @"Loading Campaigns..."; });
                        LoadCampaigns(true);
                  
                        _helpers.InvokeIfRequired(StatusLabelElementLoading,delegate { StatusLabelElementLoading.Text = @"Loading Application Settings..."; });

                        // The deserialized reply itself is passed on, and saved settings are
                        // loaded after the license-based ones.
                        LoadSettingsByLicense(session);
                        LoadSavedSettings();

                        // Unlike the no-license path, pages are enabled here, with the free flag
                        // decided above.
                        DisableEnablePagesNoLicenseEntered(true, isUserFree);
                    }
                }
            }
        }

        private void backgroundWorkerLicense_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork on every path, failures included, so the loading picture is hidden
            // and the check button can be pressed again.
            ST_pic_Loading.Visible = false;
            ST_Btn_CheckLicense.Enabled = true;

            // The page is enabled in every outcome, as after the start-up check.
            radPageViewPageST.Enabled = true;
        }

        #endregion
    }
}
