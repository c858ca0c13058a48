/*
 * Handles the contact-list tab of the main form and the settings tab. Each long job (export, load,
 * remove duplicates, delete, block or unblock, list from contacts) follows one pattern. A click
 * handler checks the selection and disables controls with ToggleControlsForLoading(false), then
 * starts a BackgroundWorker. Its DoWork reads the list id from the combo's selected Tag and calls
 * _listsDb, moving the progress bar through _helpers.InvokeIfRequired. RunWorkerCompleted
 * re-enables the controls and usually calls runLoadContacts. Fields such as LM_exportFileName,
 * LM_blockFlag, LM_duplicatesFlag and LM_CS_doneFlag carry state from the click handler to the
 * worker and its completion handler, so they must be set before RunWorkerAsync. Settings handlers
 * write each change to Properties.Settings.Default and save it at once.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Linq;
using System.Collections.Generic;
using SuperEmailSender.DB;
using System.Globalization;
using System.ComponentModel;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        #region Export Contacts

        /// <summary>
        /// Refuses to export when the grid has no rows. Otherwise it sets up the save dialog and,
        /// only when the user confirms, starts the export worker.
        /// </summary>
        private void LM_Btn_ExportList_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.RowCount == 0)
            {
                MessageBox.Show("No Contacts Loaded, Please Press on 'Load Contacts' First to Export'", "Export Contacts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }else
            {
                // With DefaultExt set, a name typed without an extension gets ".csv".
                // OverwritePrompt makes the dialog ask before it replaces an existing file.
                saveFileDialogExportList.DefaultExt = "csv";
                saveFileDialogExportList.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                saveFileDialogExportList.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialogExportList.FileName = "Email_List";
                saveFileDialogExportList.OverwritePrompt = true;

                if (saveFileDialogExportList.ShowDialog() == DialogResult.OK)
                {
                    // RunWorkerAsync is called with no argument, so DoWork reads the target path
                    // from this field, which must therefore be set before the worker starts.
                    LM_exportFileName = saveFileDialogExportList.FileName;

                    ToggleControlsForLoading(false);
                    LM_PicBx_Loading.Visible = true;
                    LM_backgroundWorker_ExportList.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. AllPages exports every grid page rather than only the visible
        /// one. Nothing here catches exceptions, so BackgroundWorker passes any failure to the
        /// completion handler as e.Error.
        /// </summary>
        private void LM_backgroundWorker_ExportList_DoWork(object sender, DoWorkEventArgs e)
        {
            ExportToCSV exportToCSV = new ExportToCSV(this.LM_GridView_Emails);
            exportToCSV.PagingExportOption = PagingExportOption.AllPages;

            exportToCSV.RunExport(LM_exportFileName);
        }

        /// <summary>
        /// Restores the controls first so the form is usable whatever the outcome. An export
        /// failure is logged under code LM003 and shown with its message; otherwise a success
        /// message appears.
        /// </summary>
        private void LM_backgroundWorker_ExportList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleControlsForLoading(true);
            LM_PicBx_Loading.Visible = false;

            // Notify User
            if (e.Error != null)
            {
                _errorLogDb.RecordErrorLogRecord("LM003", e.Error.Message);
                MessageBox.Show("Error Exporting Contacts (" + e.Error.Message + ") Error Code: LM003", "Save Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("Operation Done!", "Save Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
        #region Load Contacts

        /// <summary>
        /// Loading needs a selected list; without one the user only gets a warning.
        /// </summary>
        private void RadButtonLoadEmails_Click(object sender, EventArgs e)
        {
            if (LM_Combo_Lists.SelectedItems.Count > 0)
            {
                runLoadContacts(true);
            }else
            {
                MessageBox.Show("Please select your list to load contacts!", "No Lists!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks only that the combo has items. The list id is read from the selected item's Tag
        /// by converting it to a string and parsing an int, so a Tag that is not numeric throws
        /// here and reaches the completion handler as e.Error.
        /// </summary>
        private void LM_backgroundWorker_LoadEmails_DoWork(object sender, DoWorkEventArgs e)
        {
            if (LM_Combo_Lists.Items.Count > 0)
            {
                int listId = int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString());
                LoadContacts(listId);
            }
        }

        /// <summary>
        /// Only restores the UI. The progress bar is hidden through InvokeIfRequired, which
        /// marshals the change onto the control's thread when needed.
        /// </summary>
        private void LM_backgroundWorker_LoadEmails_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleControlsForLoading(true);
            LM_PicBx_Loading.Visible = false;
            _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Visible = false);
        }

        /// <summary>
        /// Does nothing while LM_AddListFlag is false. The list-from-contacts completion handler
        /// clears that flag while it rebuilds the list sources, so selection changes caused by the
        /// rebuild trigger no load.
        /// </summary>
        private void LM_Combo_Lists_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (LM_AddListFlag)
            {
                // When auto-load is on and an item is selected, runLoadContacts gets true. When
                // auto-load is off, it gets false whether or not anything is selected. Auto-load
                // on with no selection calls nothing.
                if (Properties.Settings.Default.LoadContactsAutomatically)
                {
                    if (LM_Combo_Lists.SelectedItems.Count > 0)
                    {
                        runLoadContacts(true);
                    }
                }else
                {
                    runLoadContacts(false);
                }
            }
        }

        #endregion
        #region Edit/New Email Record

        /// <summary>
        /// Editing needs exactly one selected row: none gives a warning, and two or more give an
        /// error.
        /// </summary>
        private void LM_Btn_EditContact_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.SelectedRows.Count > 0)
            {
                if (LM_GridView_Emails.SelectedRows.Count > 1)
                {
                    MessageBox.Show("Please Select Only One Contact to Edit", "Edit Contact", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }else
                {
                    // The Tag is unboxed straight to int here, so it must hold a boxed int. Other
                    // handlers parse it from its string form instead. Cell 0 of the row is read
                    // the same way as the contact id.
                    int listId = (int)LM_Combo_Lists.SelectedItem.Tag;
                    int contactId = (int)LM_GridView_Emails.SelectedRows[0].Cells[0].Value;

                    EditContactFrm frm = new EditContactFrm
                    {
                        IsEditing = true,
                        ContactId = contactId,
                        ListId = listId
                    };

                    // The dialog is modal, so OperationFlag is read only after it closes. A true
                    // value triggers a reload driven by the LoadContactsAutomaticallyAfterModify
                    // setting.
                    frm.ShowDialog();

                    if (frm.OperationFlag)
                    {
                        runLoadContacts(Properties.Settings.Default.LoadContactsAutomaticallyAfterModify);
                    }
                }
            }else
            {
                MessageBox.Show("Please Select a Contact to Edit", "Edit Contact", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The contact count is parsed from the lblemailsCount label text, which must be an integer
        /// or int.Parse throws. Adding is blocked when count &gt; limit - 1, that is when count
        /// &gt;= limit. For example, with a limit of 500, a count of 500 is refused and 499 is
        /// allowed.
        /// </summary>
        private void LM_Btn_AddContact_Click(object sender, EventArgs e)
        {
            if (int.Parse(this.lblemailsCount.Text) > Properties.Settings.Default.l_contactslimit - 1)
            {
                MessageBox.Show("You can add a maximum of " + Properties.Settings.Default.l_contactslimit.ToString() + " Emails per list in this version, Contact Support for more Info.", "Email Lists Limit", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }else
            {
                if (LM_Combo_Lists.SelectedItems.Count > 0)
                {
                    // A new contact gets IsEditing false and no ContactId. Only the target list id
                    // is passed to the dialog.
                    EditContactFrm frm = new EditContactFrm
                    {
                        IsEditing = false,
                        ListId = (int)LM_Combo_Lists.SelectedItem.Tag
                    };

                    frm.ShowDialog();

                    if (frm.OperationFlag)
                    {
                        runLoadContacts(Properties.Settings.Default.LoadContactsAutomaticallyAfterModify);
                    }
                }else
                {
                    MessageBox.Show("Please add Email List First", "Add Contact", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
        #region Remove Duplicates

        /// <summary>
        /// Runs only when a list is selected and the duplicate-count label, trimmed, is not exactly
        /// "0". The user must also confirm, because the removal deletes records one by one.
        /// </summary>
        private void LM_Btn_removeDuplicates_Click(object sender, EventArgs e)
        {
            if (LM_Combo_Lists.SelectedItems.Count > 0)
            {
                if (LM_lbl_DuplcateEmails.Text.Trim() != "0")
                {
                    // Confirmation
                    if (MessageBox.Show("Are you sure you want to continue removing duplicates? This Operation takes some time.", "Remove Duplicates?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Run Duplicates Remover Operation
                        ToggleControlsForLoading(false);
                        LM_PicBx_Loading.Visible = true;
                        LM_ProgressBar.Visible = true;

                        LM_backgroundWorkerRemoveDuplicates.RunWorkerAsync();
                    }
                }else
                {
                    MessageBox.Show("No Duplicate Emails Exist in this list!", "Remove Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }else
            {
                MessageBox.Show("Please Select an Email List!", "Remove Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fetches the duplicate records of the selected list, sizes the progress bar to their
        /// count, and deletes them one at a time.
        /// </summary>
        private void LM_backgroundWorkerRemoveDuplicates_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The flag starts true and any failure clears it, so the completion message reports
                // success only when every step worked.
                LM_duplicatesFlag = true;
                // The flag is set before anything can throw, so the outer catch below can always
                // clear it.
                int listId = int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString());

                // Remove Duplicates
                IEnumerable<EmailRecord> duplicates = this._listsDb.GetDuplicateEmailsByList(listId);

                // For Each Duplicated Email
                EmailRecord[] emailRecords = duplicates as EmailRecord[] ?? duplicates.ToArray();
                // Progress bar changes go through InvokeIfRequired because this code runs on the
                // worker thread.
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Maximum = emailRecords.Length);

                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = 0);

                foreach (EmailRecord rec in emailRecords)
                {
                    // Delete the duplicate record
                    try
                    {
                        // Each record is deleted by its Id within the selected list. The progress
                        // bar advances only after a delete succeeds.
                        this._listsDb.DeleteEmailRecord(rec.Id, listId);
                        _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
                    }
                    catch (Exception ex)
                    {
                        // Record Error
                        _errorLogDb.RecordErrorLogRecord("", ex.Message);
                        // The first failed delete is logged with an empty code and stops the loop.
                        // Records already deleted stay deleted.
                        LM_duplicatesFlag = false;
                        break;
                    }
                }
            }catch(Exception ex)
            {
                // Failures outside the loop, such as parsing the list id or fetching duplicates,
                // are logged under LM001.
                _errorLogDb.RecordErrorLogRecord("LM001", ex.Message);
                LM_duplicatesFlag = false;
            }
        }

        /// <summary>
        /// Reports the result from LM_duplicatesFlag rather than e.Error, because DoWork catches
        /// its own exceptions. It then restores the controls and reloads.
        /// </summary>
        private void LM_backgroundWorkerRemoveDuplicates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (LM_duplicatesFlag)
            {
                MessageBox.Show("Remove Duplicates Operation Finished", "Remove Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }else
            {
                MessageBox.Show("Remove Duplicates Operation Error, Please contact support", "Remove Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ToggleControlsForLoading(true);
            LM_PicBx_Loading.Visible = false;
            LM_ProgressBar.Visible = false;

            // Both branches pass the setting's own value, so the call is the same as passing
            // LoadContactsAutomaticallyAfterModify directly.
            if (Properties.Settings.Default.LoadContactsAutomaticallyAfterModify)
            {
                runLoadContacts(true);
            }else
            {
                runLoadContacts(false);
            }
        }

        #endregion
        #region Import Contacts From CSV File

        /// <summary>
        /// Uses the same limit check as adding a single contact: once the label count reaches
        /// l_contactslimit, import is refused.
        /// </summary>
        private void LM_Btn_ImportContacts_Click(object sender, EventArgs e)
        {
            if (int.Parse(this.lblemailsCount.Text) > Properties.Settings.Default.l_contactslimit - 1)
            {
                MessageBox.Show("You can add a maximum of " + Properties.Settings.Default.l_contactslimit.ToString() + " Emails per list in this version, Contact Support for more Info.", "Email Lists Limit", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }else
            {
                if (LM_Combo_Lists.SelectedItems.Count > 0)
                {
                    ImportEmailsForm frmImportEmails = new ImportEmailsForm();

                    // The list id is parsed from the Tag's string form and handed to the import
                    // dialog before it opens.
                    frmImportEmails.ListId = int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString());
                    frmImportEmails.ShowDialog();

                    // A successful import always passes true to runLoadContacts, whatever the
                    // after-modify setting says.
                    if (frmImportEmails.OperationFlag)
                    {
                        // refresh Grid
                        runLoadContacts(true);
                    }
                }else
                {
                    MessageBox.Show("Please add Email List First", "Import Contacts", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
        #region Delete Contacts

        /// <summary>
        /// Deletes every selected contact after confirmation. The progress maximum is set on the UI
        /// thread to the selected-row count before the worker starts, and DoWork adds one per row,
        /// so the bar ends exactly at its maximum.
        /// </summary>
        private void BtnDeleteEmailRecords_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.SelectedRows.Count > 0)
            {
                // Confirm Deleting Records
                if (MessageBox.Show("Are you sure you want to Delete the selected Contacts?", "Delete Contacts", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Lock Buttons
                    ToggleControlsForLoading(false);

                    // Show Progress bar
                    LM_ProgressBar.Visible = true;
                    LM_ProgressBar.Maximum = LM_GridView_Emails.SelectedRows.Count;
                    LM_ProgressBar.Value1 = 0;

                    // Delete Records
                    LM_backgroundWorker_DeleteEmails.RunWorkerAsync();
                }
            }else
            {
                MessageBox.Show("No Contacts Selected, Please Select Contacts First, Then Press on (Delete)", "Delete Contacts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the selected rows through _helpers.GetSelectedRadGridRows and deletes each one by
        /// the id in cell 0, parsed from its string form. Nothing here catches exceptions, and the
        /// completion handler does not inspect e.Error. A failure therefore stops the remaining
        /// deletes and the handler still restores the UI and reloads.
        /// </summary>
        private void LM_backgroundWorker_DeleteEmails_DoWork(object sender, DoWorkEventArgs e)
        {
            int listId = int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString());

            // For Each Selected Row In Grid, Delete Record
            GridViewSelectedRowsCollection selectedRows = this._helpers.GetSelectedRadGridRows(LM_GridView_Emails);

            foreach (GridViewRowInfo item in selectedRows)
            {
                // Delete Email Record
                this._listsDb.DeleteEmailRecord(int.Parse(item.Cells[0].Value.ToString()), listId);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
            }
        }

        /// <summary>
        /// Runs whether the deletes succeeded or not. It re-enables the controls, hides the bar and
        /// reloads according to the after-modify setting.
        /// </summary>
        private void LM_backgroundWorker_DeleteEmails_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleControlsForLoading(true);
            LM_ProgressBar.Visible = false;
            runLoadContacts(Properties.Settings.Default.LoadContactsAutomaticallyAfterModify);
        }

        #endregion
        #region Block/UnBlock Contacts

        /// <summary>
        /// Unblocking and blocking share one worker. LM_blockFlag chooses the operation, so it must
        /// be set before RunWorkerAsync: here false means unblock.
        /// </summary>
        private void LM_Btn_UnblockEmails_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.SelectedRows.Count > 0)
            {
                // Confirm Unblocking Records
                if (MessageBox.Show("Are you sure you want to Unblock the selected Contacts?", "Unblock Contacts", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LM_blockFlag = false;

                    // Lock Buttons
                    ToggleControlsForLoading(false);

                    // Show Progress bar
                    LM_ProgressBar.Visible = true;
                    LM_ProgressBar.Maximum = LM_GridView_Emails.SelectedRows.Count;
                    LM_ProgressBar.Value1 = 0;

                    // Unblock Records
                    LM_backgroundWorker_Block.RunWorkerAsync();
                }
            }else
            {
                MessageBox.Show("No Contacts Selected, Please Select Contacts First, Then Press on (UnBlock)", "UnBlock Contacts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets LM_blockFlag to true before starting the shared worker, so DoWork calls
        /// BlockEmailRecord for each selected row.
        /// </summary>
        private void LM_Btn_BlockEmails_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.SelectedRows.Count > 0)
            {
                // Confirm Blocking Records
                if (MessageBox.Show("Are you sure you want to block the selected Contacts?", "Block Contacts", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LM_blockFlag = true;

                    // Lock Buttons
                    ToggleControlsForLoading(false);

                    // Show Progress bar
                    LM_ProgressBar.Visible = true;
                    LM_ProgressBar.Maximum = LM_GridView_Emails.SelectedRows.Count;
                    LM_ProgressBar.Value1 = 0;

                    // Block Records
                    LM_backgroundWorker_Block.RunWorkerAsync();
                }
            }else
            {
                MessageBox.Show("No Contacts Selected, Please Select Contacts First, Then Press on (Block)", "Block Contacts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the flag once per row and applies block or unblock to the contact id in cell 0
        /// within the selected list. The progress bar advances after each call.
        /// </summary>
        private void LM_backgroundWorker_Block_DoWork(object sender, DoWorkEventArgs e)
        {
            int listId = int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString());

            // For Each Selected Row In Grid, Block or Unblock Record
            GridViewSelectedRowsCollection selectedRows = this._helpers.GetSelectedRadGridRows(LM_GridView_Emails);

            foreach (GridViewRowInfo item in selectedRows)
            {
                if (this.LM_blockFlag)
                {
                    // Block Email
                    this._listsDb.BlockEmailRecord(int.Parse(item.Cells[0].Value.ToString()), listId);
                }
                else
                {
                    // UnBlock Email
                    this._listsDb.UnBlockEmailRecord(int.Parse(item.Cells[0].Value.ToString()), listId);
                }

                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
            }
        }

        /// <summary>
        /// Does the same UI restore and reload as the delete completion, also without checking
        /// e.Error.
        /// </summary>
        private void LM_backgroundWorker_Block_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleControlsForLoading(true);
            LM_ProgressBar.Visible = false;
            runLoadContacts(Properties.Settings.Default.LoadContactsAutomaticallyAfterModify);
        }

        #endregion
        #region Create New List From Contacts

        /// <summary>
        /// The guard rejects only an empty selection. LM_CS_doneFlag is reset to true before every
        /// run, so a failure from an earlier run does not carry over.
        /// </summary>
        private void LM_btn_ListFromContatcs_Click(object sender, EventArgs e)
        {
            if (LM_GridView_Emails.SelectedRows.Count < 1)
            {
                MessageBox.Show("Please select at least 2 contacts to create a list", "Create List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }else
            {
                ToggleControlsForLoading(false);
                LM_ProgressBar.Visible = true;
                LM_ProgressBar.Maximum = LM_GridView_Emails.SelectedRows.Count;
                LM_ProgressBar.Value1 = 0;
                LM_CS_doneFlag = true;

                LM_backgroundWorker_ListFromContacts.RunWorkerAsync();
            }
            
        }

        /// <summary>
        /// Asks for a name, creates the list, and copies each selected contact into it.
        /// </summary>
        private void LM_backgroundWorker_ListFromContacts_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Get List Name
                string listName = Microsoft.VisualBasic.Interaction.InputBox("List Name", "Add New Email List From Contacts", "New Email List", -1, -1);
                // Stays -1 when the name is empty. Interaction.InputBox returns an empty string
                // when the user cancels, so cancelling ends the run as a failure with no list
                // created.
                int listId = -1;

                // Create New Email List
                if (listName.Length > 0)
                {
                    // A returned id of -1 from AddEmailList is handled as failure by the check
                    // below, in the same way as an empty name.
                    listId = this._listsDb.AddEmailList(listName);
                }

                // If Error
                if (listId == -1)
                {
                    LM_CS_doneFlag = false;
                    return;
                }

                GridViewSelectedRowsCollection selectedRows = this._helpers.GetSelectedRadGridRows(LM_GridView_Emails);

                // Get Selected Rows
                foreach (GridViewRowInfo rowInfo in selectedRows)
                {
                    // Add Contacts To Created List
                    string email = string.Empty;
                    string firstName = string.Empty;
                    string lastName = string.Empty;
                    string message = string.Empty;

                    // Grid cell positions map to fields as follows: 1 is first name, 2 is last
                    // name, 3 is email and 4 is message. A null cell becomes an empty string
                    // rather than the text "null".
                    if (rowInfo.Cells[3].Value != null) { email = rowInfo.Cells[3].Value.ToString(); }
                    if (rowInfo.Cells[4].Value != null) { message = rowInfo.Cells[4].Value.ToString(); }
                    if (rowInfo.Cells[1].Value != null) { firstName = rowInfo.Cells[1].Value.ToString(); }
                    if (rowInfo.Cells[2].Value != null) { lastName = rowInfo.Cells[2].Value.ToString(); }

                    // AddContact reports success only with the exact string "OK". Any other result
                    // stops the copy and marks the run failed, and contacts already added stay in
                    // the new list.
                    if (this._listsDb.AddContact(email, firstName, lastName, message, listId) != "OK")
                    {
                        MessageBox.Show("Error Creating Contacts! Please contact Support", "New Contact Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        LM_CS_doneFlag = false;
                        break;
                    }

                    _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
                }
            }catch (Exception ex)
            {
                // Errors anywhere in the run, including the list creation, are logged under LM002
                // and mark it failed.
                this._errorLogDb.RecordErrorLogRecord("LM002", ex.Message);
                LM_CS_doneFlag = false;
            }
        }

        /// <summary>
        /// On failure it only restores the controls; any message was already shown or logged in
        /// DoWork.
        /// </summary>
        private void LM_backgroundWorker_ListFromContacts_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleControlsForLoading(true);
            LM_ProgressBar.Visible = false;

            if (LM_CS_doneFlag)
            {
                MessageBox.Show("Operation Done, List Created", "List Created", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // With the flag cleared, rebuilding the list sources causes no load through the
                // selection-change handler.
                LM_AddListFlag = false;

                LoadListsInListManager();
                LoadListsInCampaignBuilder();
                ClearEmailListsSource();

                // The flag is set back before the selection changes, so selecting the last combo
                // entry goes through the normal selection-change handling, including any automatic
                // load.
                LM_AddListFlag = true;

                LM_Combo_Lists.SelectedIndex = LM_Combo_Lists.Items.Count - 1;
            }
        }

        #endregion
        #region Settings

        /// <summary>
        /// Opens the account sign-up link with Process.Start, which hands it to the system's
        /// default handler.
        /// </summary>
        private void ST_linkGetLicenseAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://signup.example/account");
        }

        /// <summary>
        /// The trackbar value is formatted with the invariant culture and parsed back to an int.
        /// That int updates the label and the EmailsPerBatch setting, which is saved on every
        /// change.
        /// </summary>
        private void ST_TrackBar_PerBatch_ValueChanged(object sender, EventArgs e)
        {
            this.ST_Lbl_PerBatch.Text = int.Parse(ST_TrackBar_PerBatch.Value.ToString(CultureInfo.InvariantCulture)).ToString();
            Properties.Settings.Default.EmailsPerBatch = int.Parse(ST_TrackBar_PerBatch.Value.ToString(CultureInfo.InvariantCulture));
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each toggle saves its setting immediately, so the choice persists without any separate
        /// save step.
        /// </summary>
        private void ST_CheckBox_LoadContactsAutomatically_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Properties.Settings.Default.LoadContactsAutomatically = this.ST_CheckBox_LoadContactsAutomatically.Checked;
            Properties.Settings.Default.Save();
        }

        private void ST_CheckBox_LoadContactsAutomaticallyAfterContactModify_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Properties.Settings.Default.LoadContactsAutomaticallyAfterModify = this.ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Checked;
            Properties.Settings.Default.Save();
        }

        private void ST_Checkbox_ToTray_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Properties.Settings.Default.MinimizeToTray = this.ST_Checkbox_ToTray.Checked;
            Properties.Settings.Default.Save();
        }

        private void ST_CheckBox_HandleUnSubscribes_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Properties.Settings.Default.unSubscribes_OnStartup = this.ST_CheckBox_HandleUnSubscribes.Checked;
            Properties.Settings.Default.Save();
        }

        private void ST_CheckBox_EnableOpenTracking_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Properties.Settings.Default.enableOpenTracking = ST_CheckBox_EnableOpenTracking.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Copies the saved settings into the settings controls. Every assignment goes through
        /// InvokeIfRequired, so the method can also be called from a worker thread.
        /// </summary>
        private void LoadSavedSettings()
        {
            this._helpers.InvokeIfRequired(this.ST_TrackBar_PerBatch, () => this.ST_TrackBar_PerBatch.Value = Properties.Settings.Default.EmailsPerBatch);
            this._helpers.InvokeIfRequired(this.ST_Lbl_PerBatch, () => this.ST_Lbl_PerBatch.Text = Properties.Settings.Default.EmailsPerBatch.ToString());
            this._helpers.InvokeIfRequired(this.ST_CheckBox_LoadContactsAutomaticallyAfterContactModify, () => this.ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Checked = Properties.Settings.Default.LoadContactsAutomaticallyAfterModify);
            this._helpers.InvokeIfRequired(this.ST_CheckBox_LoadContactsAutomaticallyAfterContactModify, () => this.ST_CheckBox_LoadContactsAutomatically.Checked = Properties.Settings.Default.LoadContactsAutomatically);
            this._helpers.InvokeIfRequired(this.ST_Checkbox_ToTray, () => this.ST_Checkbox_ToTray.Checked = Properties.Settings.Default.MinimizeToTray);
            this._helpers.InvokeIfRequired(this.ST_Txt_Email, () => this.ST_Txt_Email.Text = Properties.Settings.Default.UserEmail);
            this._helpers.InvokeIfRequired(this.ST_Txt_Key, () => this.ST_Txt_Key.Text = Properties.Settings.Default.UserKey);
            this._helpers.InvokeIfRequired(this.ST_CheckBox_HandleUnSubscribes, () => this.ST_CheckBox_HandleUnSubscribes.Checked = Properties.Settings.Default.unSubscribes_OnStartup);
            this._helpers.InvokeIfRequired(this.ST_CheckBox_EnableOpenTracking, () => this.ST_CheckBox_EnableOpenTracking.Checked = Properties.Settings.Default.enableOpenTracking);

            // A blank or whitespace-only TrackingDomain setting falls back to a built-in default
            // domain for display. The verified label is shown in every case.
            string trackingDomain = Properties.Settings.Default.TrackingDomain.Trim().Length == 0 ? "tracking.example" : Properties.Settings.Default.TrackingDomain;
            this._helpers.InvokeIfRequired(this.ST_txt_trackingDomain, () => this.ST_txt_trackingDomain.Text = trackingDomain);
            this._helpers.InvokeIfRequired(this.ST_lbl_trackingDomainVerified, () => this.ST_lbl_trackingDomainVerified.Visible = true);
        }

        /// <summary>
        /// Disables the button and shows the loading image before starting the license worker.
        /// RunWorkerAsync throws if that worker is still busy, so the button must stay disabled
        /// until the check ends.
        /// </summary>
        private void ST_Btn_CheckLicense_Click(object sender, EventArgs e)
        {
            ST_Btn_CheckLicense.Enabled = false;
            ST_pic_Loading.Visible = true;

            this.backgroundWorkerLicense.RunWorkerAsync();
        }

        #endregion
    }
}
