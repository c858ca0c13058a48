using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

/// <summary>
/// Makes a new list of the contacts of a campaign's list that the campaign did not send to: the
/// list's ready contacts (the campaign's recipients) whose address is in none of the campaign's
/// per-thread sent records.
/// </summary>
public partial class CreateListUndeliveredFrm : RadForm
{
    public CreateListUndeliveredFrm()
    {
        InitializeComponent();
    }

    public DbWrapperCampaigns.Campaign Campaign { get; set; }

    /// <summary>
    /// True once the new list was made, so the caller knows to reload its list views.
    /// </summary>
    public bool DoneFlag { get; set; }

    private readonly DbWrapperEmails _listsDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();
    private readonly HelperMethods _helpers = new();

    // Results of the last run, written by the worker and read once it has completed.
    private int _added;
    private int _undelivered;
    private string _error;
    private string _notice;

    private void CreateListUndeliveredFrm_Load(object sender, EventArgs e)
    {
        if (Campaign == null)
        {
            labelCampaignName.Text = "-";
            radButtonCreate.Enabled = false;
            MessageBox.Show("Please Select a Campaign", "Create List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        labelCampaignName.Text = Campaign.Name;
        textBoxListName.Text = Campaign.Name + " - Undelivered";
    }

    private void radButtonCreate_Click(object sender, EventArgs e)
    {
        if (textBoxListName.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter List Name");
            return;
        }

        // -1 means no limit, as for New List.
        if (Properties.Settings.Default.l_listLimit != -1 &&
            _listsDb.GetEmailLists().Count() > Properties.Settings.Default.l_listLimit - 1)
        {
            MessageBox.Show("You can add a maximum of " + Properties.Settings.Default.l_listLimit +
                            " Lists in this version, Contact Support for more Info.", @"Email Lists Limit",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        textBoxListName.Enabled = false;
        radButtonCreate.Enabled = false;
        radButtonCreate.Text = "...";
        labelStatus.Text = "Working...";
        backgroundWorkerCreate.RunWorkerAsync(textBoxListName.Text.Trim());
    }

    private void backgroundWorkerCreate_DoWork(object sender, DoWorkEventArgs e)
    {
        _added = 0;
        _undelivered = 0;
        _error = null;
        _notice = null;
        try
        {
            if (_listsDb.GetEmailList(Campaign.ListId) == null)
            {
                _notice = "The campaign's list no longer exists.";
                return;
            }

            // Threads are numbered 0 .. ThreadCount - 1, one "<id>_<thread>_SENT" file each. A
            // thread that sent nothing has no file, and opening it would create an empty one.
            var campaignLogsDb = new DbWrapperCampaignLogs();
            var sent = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (var thread = 0; thread < Campaign.ThreadCount; thread++)
            {
                var path = Application.StartupPath + "\\data\\campaigns\\" + Campaign.Id + "_" + thread + "_SENT";
                if (!File.Exists(path)) continue;

                foreach (var record in campaignLogsDb.GetCampaignSentRecords(Campaign.Id, thread))
                {
                    if (record.EmailAddress != null) sent.Add(record.EmailAddress.Trim());
                }
            }

            var contacts = _listsDb.GetReadyContactsByEmailList(Campaign.ListId);
            if (contacts == null)
            {
                throw new Exception("Error reading the campaign's list");
            }

            var undelivered = contacts
                .Where(c => c.EmailAddress != null && !sent.Contains(c.EmailAddress.Trim()))
                .ToList();
            _undelivered = undelivered.Count;
            if (_undelivered == 0)
            {
                _notice = "Every contact of this campaign's list was sent to; no list was made.";
                return;
            }

            var listId = _listsDb.AddEmailList((string)e.Argument);
            if (listId == -1)
            {
                throw new Exception("Error creating the new list");
            }

            // The list exists from here on, so the caller reloads its lists even if a contact
            // fails below.
            DoneFlag = true;

            foreach (var contact in undelivered)
            {
                var result = _listsDb.AddContact(contact.EmailAddress, contact.FirstName, contact.LastName,
                    contact.WebSite, listId);
                if (result != "OK")
                {
                    _error = result;
                    _errorLogDb.RecordErrorLogRecord("UL002", result);
                    break;
                }

                _added++;
                if (_added % 50 == 0)
                {
                    var count = _added;
                    _helpers.InvokeIfRequired(labelStatus, () => labelStatus.Text = "Added: " + count);
                }
            }
        }
        catch (Exception ex)
        {
            _error = ex.Message;
            _errorLogDb.RecordErrorLogRecord("UL001", ex.Message);
        }
    }

    private void backgroundWorkerCreate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Once the list exists, a second click would make a second list.
        textBoxListName.Enabled = !DoneFlag;
        radButtonCreate.Enabled = !DoneFlag;
        radButtonCreate.Text = "Create";
        labelStatus.Text = "Added: " + _added + " of " + _undelivered;

        if (_error != null)
        {
            MessageBox.Show("Error Creating List (UL001), " + _error, "Create List", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return;
        }

        if (_notice != null)
        {
            MessageBox.Show(_notice, "Create List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        MessageBox.Show("Operation Done, List Created with " + _added + " Contacts", "Create List",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        Close();
    }

    private void CreateListUndeliveredFrm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The caller reads DoneFlag as soon as the dialog closes, so it waits for the work.
        if (backgroundWorkerCreate.IsBusy) e.Cancel = true;
    }
}
