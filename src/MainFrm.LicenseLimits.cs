/*
 * Applies license limits and feature flags from a dynamic license object to the application
 * settings, then shows, hides, enables or disables the matching controls. The method writes each
 * setting before the UI lambda that reads it, and it routes each control change through
 * _helpers.InvokeIfRequired. Ads are switched on or off last, and _showAds records the choice.
 */
using DnsClient;
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Util.Store;
using LiteDB;
using MailKit;
using MimeKit;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Mail;
using System.Windows.Forms;
using SuperEmailSender;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        /// <summary>
        /// Member types on dynObj are resolved only at runtime, so a missing or unconvertible
        /// member fails on the line that reads it. Any settings written before that line keep their
        /// new values.
        /// </summary>
        private void LoadSettingsByLicense (dynamic dynObj)
        {
            Properties.Settings.Default.UserID = dynObj.UserId;
            Properties.Settings.Default.l_concurrentcampaigns = dynObj.ConcurrentCampaigns;
            Properties.Settings.Default.l_maxcampaigns = dynObj.MaxCampaigns;
            Properties.Settings.Default.l_maxMultiThreads = dynObj.MaxMultiThreads;
            // Caps the per-batch trackbar at the licensed thread count, cast to float for the
            // trackbar's Maximum property.
            _helpers.InvokeIfRequired(ST_TrackBar_PerBatch, () => ST_TrackBar_PerBatch.Maximum = (float)Properties.Settings.Default.l_maxMultiThreads);
            Properties.Settings.Default.l_listLimit = dynObj.ListLimit;
            Properties.Settings.Default.l_contactslimit = dynObj.ContactsPerList;
            Properties.Settings.Default.l_listActions = (bool)dynObj.ListActions;
            // The same ListActions flag controls two list buttons, so both appear or disappear
            // together.
            _helpers.InvokeIfRequired(LM_Btn_removeDuplicates, () => LM_Btn_removeDuplicates.Visible = Properties.Settings.Default.l_listActions);
            _helpers.InvokeIfRequired(LM_btn_ListFromContatcs, () => LM_btn_ListFromContatcs.Visible = Properties.Settings.Default.l_listActions);
            Properties.Settings.Default.l_createListUnSent = (bool)dynObj.CreateListFromUnSent;
            _helpers.InvokeIfRequired(LOG_Btn_CreateListFromUnDelivered, () => LOG_Btn_CreateListFromUnDelivered.Visible = Properties.Settings.Default.l_createListUnSent);
            Properties.Settings.Default.l_smtpCount = dynObj.SMTPCount;
            Properties.Settings.Default.l_smtpRotation = (bool)dynObj.SMTPRotation;
            Properties.Settings.Default.l_postalApi = (bool)dynObj.PostalAPIEnabled;
            Properties.Settings.Default.l_googleApi = (bool)dynObj.GoogleAPIEnabled;
            Properties.Settings.Default.l_smtpservice = (bool)dynObj.SMTPEnabled;
            Properties.Settings.Default.l_templateRotation = (bool)dynObj.TemplateRotation;
            Properties.Settings.Default.l_supressionlist = (bool)dynObj.SuppressList;

            // Random pause enables two controls, the checkbox and the range selector, so the user
            // cannot set a pause range without the feature.
            Properties.Settings.Default.l_randomPause = (bool)dynObj.RandomPause;
            _helpers.InvokeIfRequired(CB_CheckBox_RandomTime, () => CB_CheckBox_RandomTime.Enabled = Properties.Settings.Default.l_randomPause);
            _helpers.InvokeIfRequired(CB_RangeSelector_RandomPause, () => CB_RangeSelector_RandomPause.Enabled = Properties.Settings.Default.l_randomPause);
            Properties.Settings.Default.l_customheaders = (bool)dynObj.CustomerHeaders;
            _helpers.InvokeIfRequired(CB_groupBoxHeaders, () => CB_groupBoxHeaders.Enabled = Properties.Settings.Default.l_customheaders);
            Properties.Settings.Default.l_unsubsribefeature = (bool)dynObj.UnSubscribeFeature;
            Properties.Settings.Default.l_opentracking = (bool)dynObj.OpenTracking;
            Properties.Settings.Default.l_clickTracking = (bool)dynObj.ClickTracking;
            Properties.Settings.Default.l_optin = (bool)dynObj.OptinFeature;
            // The open-tracking flag also gates the tracking page and the advanced settings group.
            // The page is updated through the form itself rather than through its own control.
            _helpers.InvokeIfRequired(this, () => radPageViewPageTR.Enabled = Properties.Settings.Default.l_opentracking);
            _helpers.InvokeIfRequired(ST_Grp_Advanced, () => ST_Grp_Advanced.Visible = Properties.Settings.Default.l_opentracking);
            // The update label and button are only ever made visible here. A false or absent flag
            // leaves their current visibility unchanged.
            if ((dynObj.newUpdate == true))
            {
                _helpers.InvokeIfRequired(this.Main_Lbl_UpdateAvailable, () => this.Main_Lbl_UpdateAvailable.Visibility = ElementVisibility.Visible);
                _helpers.InvokeIfRequired(this.MainBtnUpdate, () => this.MainBtnUpdate.Visibility = ElementVisibility.Visible);
            }

            // Exactly one of RemoveAds or ShowAds runs, and _showAds is set to match it.
            if ((bool)dynObj.RemoveAds)
            {
                RemoveAds();
                _showAds = false;
            }
            else
            {
                ShowAds();
                _showAds = true;
            }
        }
    }
}
