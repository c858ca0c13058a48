/*
 * Manages email templates and contact lists in the main form. Templates belong to categories
 * picked in a combo. LoadEmailTemplates and CB_LoadEmailTemplates refill the template views from
 * _templateDb, and the add, rename and delete handlers reload both views afterwards. Picking a
 * template loads its subject and HTML into the editor, and editor changes are written back. The
 * list side refills the list combos from _listsDb and runs contact loading and list deletion on
 * background workers, disabling the list controls first. A template or list used by a waiting or
 * active campaign cannot be deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using SuperEmailSender.DB;
using static SuperEmailSender.DB.DbWrapperCampaigns;
using static SuperEmailSender.DB.DbWrapperSmtp;
using static SuperEmailSender.DB.DbWrapperTemplates;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Timer = System.Windows.Forms.Timer;

namespace SuperEmailSender
{
    public partial class MainFrm : RadForm
    {
        /// <summary>
        /// Rebuilds the template list view from the category selected in
        /// TP_Combo_templateCategories. With keepSelectedIndex true, it restores the selected row
        /// by position, not by template id. For example, if row 2 was selected and the reloaded
        /// category holds only two items (indices 0 and 1), nothing is selected. With false, the
        /// first row is selected. Every control change goes through _helpers.InvokeIfRequired.
        /// </summary>
        private void LoadEmailTemplates(bool keepSelectedIndex)
        {
            try
            {
                // With no categories there is no SelectedItem to read, so the current list is left
                // as it is.
                if (TP_Combo_templateCategories.Items.Count == 0) return;
                // Stays 0 when keepSelectedIndex is false, which makes the check before the
                // first-row selection mean "the list has at least one item".
                var selectedIndex = 0;
                if (keepSelectedIndex)
                    if (TP_ListViewMain_TemplatesList.Items.Count > 0 &&
                        TP_ListViewMain_TemplatesList.SelectedItems.Count > 0)
                        selectedIndex = TP_ListViewMain_TemplatesList.SelectedIndices[0];
                _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                    () => TP_ListViewMain_TemplatesList.Items.Clear());
                // The category item's Tag must hold a boxed int id. Anything else throws and ends
                // up in the T001 handler below.
                var templateList = _templateDb.GetAllTemplatesByParentId((int) TP_Combo_templateCategories.SelectedItem.Tag);
                var makeTemplateList = templateList as EmailTemplate[] ?? templateList.ToArray();
                foreach (var template in makeTemplateList)
                {
                    // The template id goes in Tag. The other handlers get it back through
                    // Tag.ToString() and int.Parse.
                    var templateItem = new ListViewItem {Text = template.TemplateName, Tag = template.Id, ImageIndex = 1};

                    _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                        () => TP_ListViewMain_TemplatesList.Items.Add(templateItem));
                }


                // The remembered position can be past the end after a deletion or a category
                // switch, so reselection is skipped in that case.
                if (keepSelectedIndex)
                    if (TP_ListViewMain_TemplatesList.Items.Count > selectedIndex)
                    {
                        _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                            () => TP_ListViewMain_TemplatesList.Items[selectedIndex].Selected = true);
                        _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                            () => TP_ListViewMain_TemplatesList.EnsureVisible(selectedIndex));
                    }

                if (!keepSelectedIndex && TP_ListViewMain_TemplatesList.Items.Count > selectedIndex)
                    _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                        () => TP_ListViewMain_TemplatesList.Items[0].Selected = true);

                // In a WinForms ListView, a column width of -2 sizes the column to fit its header.
                _helpers.InvokeIfRequired(TP_ListViewMain_TemplatesList,
                    () => TP_ListViewMain_TemplatesList.Columns[0].Width = -2);
            }
            catch (Exception ex)
            {
                // Failures are logged under code T001 and then shown to the user with the same
                // code.
                _errorLogDb.RecordErrorLogRecord("T001", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:T001)", @"Error Loading Templates", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the campaign builder's template list from the category chosen in
        /// CB_DropList_TemplateCategories. No selection is restored.
        /// </summary>
        private void CB_LoadEmailTemplates()
        {
            try
            {
                if (TP_Combo_templateCategories.Items.Count == 0) return;
                _helpers.InvokeIfRequired(CB_listview_Templates, () => CB_listview_Templates.Items.Clear());
                var templateList =
                    _templateDb.GetAllTemplatesByParentId((int) CB_DropList_TemplateCategories.SelectedItem.Tag);
                var makeTemplateList = templateList as EmailTemplate[] ?? templateList.ToArray();
                foreach (var template in makeTemplateList)
                {
                    // The Telerik item gets the template name as a sub-item, not as Text. Tag
                    // carries the template id.
                    var newTemplateItem = new ListViewDataItem {Tag = template.Id, ImageIndex = 1};
                    newTemplateItem.SubItems.Add(template.TemplateName);
                    _helpers.InvokeIfRequired(CB_listview_Templates,
                        () => CB_listview_Templates.Items.Add(newTemplateItem));
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged as T002, kept apart from the template page's T001.
                _errorLogDb.RecordErrorLogRecord("T002", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:T002)", @"Error Loading Templates", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void BtnAddTemplate_Click(object sender, EventArgs e)
        {
            // VB InputBox returns an empty string on Cancel, so the length check below also covers
            // cancelling.
            var templateName = Interaction.InputBox("Template Name", "Add Template", "New Template", -1, -1);
            // A new template starts with placeholder subject and bodies in the currently selected
            // category.
            if (templateName.Length > 0)
                _templateDb.AddTemplate(templateName, "New Subject", "New Template", "New Template",
                    (int) TP_Combo_templateCategories.SelectedItem.Tag);
            // Both views are reloaded even when nothing was added. The template page keeps its
            // selected position.
            LoadEmailTemplates(true);
            CB_LoadEmailTemplates();
        }

        /// <summary>
        /// Renames the selected template and then reloads both template views.
        /// </summary>
        private void BtnEditTemplate_Click(object sender, EventArgs e)
        {
            if (TP_ListViewMain_TemplatesList.SelectedItems.Count <= 0) return;
            var templateName = Interaction.InputBox("Edit Template Name", "Template Name",
                TP_ListViewMain_TemplatesList.SelectedItems[0].Text, -1, -1);
            if (templateName.Length > 0)
                _templateDb.UpdateTemplateName(templateName,
                    int.Parse(TP_ListViewMain_TemplatesList.SelectedItems[0].Tag.ToString()));
            LoadEmailTemplates(true);
            CB_LoadEmailTemplates();
        }

        /// <summary>
        /// Deletes the selected template only if no waiting or active campaign has it attached.
        /// Otherwise it shows an error and leaves the template alone.
        /// </summary>
        private void BtnDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (TP_ListViewMain_TemplatesList.SelectedItems.Count > 0)
            {
                var templateId = int.Parse(TP_ListViewMain_TemplatesList.SelectedItems[0].Tag.ToString());
                var waitingCampaigns = _campaignsDb.GetWaitingActiveCampaignsList();
                var makeWaitingCampaigns = waitingCampaigns as Campaign[] ?? waitingCampaigns.ToArray();
                // GetCampaignTemplates runs once per waiting campaign, and Any stops at the first
                // campaign whose templates include this id.
                if (makeWaitingCampaigns.SelectMany(campaign => _campaignsDb.GetCampaignTemplates(campaign.Id))
                    .Any(temp => temp.TemplateId == templateId))
                {
                    MessageBox.Show(@"This Template is attached to an Active/Waiting Campaign! You can't delete",
                        @"Delete Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (MessageBox.Show(@"Are you sure you want to delete the selected Template?", @"Delete Template",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        _templateDb.DeleteTemplate(templateId);

                        // Clears the editor so the deleted template's body is not left showing. If
                        // the category is now empty, the editor stays blank.
                        TP_WinEditor_TemplateEditor.BodyHtml = string.Empty;
                        // false selects the first remaining template instead of a position that
                        // may no longer exist.
                        LoadEmailTemplates(false);
                        CB_LoadEmailTemplates();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the selected template into the editor and subject box and highlights its row.
        /// Every row is first reset to white, so only one row is ever green.
        /// </summary>
        private void TP_ListViewMain_TemplatesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TP_ListViewMain_TemplatesList.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in TP_ListViewMain_TemplatesList.Items)
                    item.BackColor = Color.White;
                // The editor's Tag holds the id of the template it is showing.
                TP_WinEditor_TemplateEditor.Tag = TP_ListViewMain_TemplatesList.SelectedItems[0].Tag;
                var template = _templateDb.GetTemplateById(
                    int.Parse(TP_ListViewMain_TemplatesList.SelectedItems[0].Tag.ToString()));
                TP_WinEditor_TemplateEditor.BodyHtml = template.HtmlBody;
                TP_TxtBx_SubjectLine.Text = template.Subject;
                TP_ListViewMain_TemplatesList.SelectedItems[0].BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Empty. Subject edits are saved only when the HtmlChanged handler below writes the
        /// template content.
        /// </summary>
        private void TP_TxtBx_SubjectLine_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On every editor HTML change, saves the subject box text, the body HTML and the full
        /// document HTML to the selected template. Nothing is saved when no row is selected.
        /// </summary>
        private void TP_WinEditor_TemplateEditor_HtmlChanged(object sender, EventArgs e)
        {
            if (TP_ListViewMain_TemplatesList.SelectedItems.Count > 0)
                _templateDb.UpdateTemplateContent(TP_TxtBx_SubjectLine.Text,
                    TP_WinEditor_TemplateEditor.BodyHtml,
                    TP_WinEditor_TemplateEditor.DocumentHtml,
                    int.Parse(TP_ListViewMain_TemplatesList.SelectedItems[0].Tag.ToString()));
        }

        /// <summary>
        /// Renames the selected category. The categories and templates are reloaded even when the
        /// dialog was cancelled.
        /// </summary>
        private void TP_Btn_RenameCategory_Click(object sender, EventArgs e)
        {
            if (TP_Combo_templateCategories.Items.Count == 0) return;
            var name = Interaction.InputBox("Edit Category Name", "Category Name",
                TP_Combo_templateCategories.SelectedItem.Text, -1, -1);
            // An empty result, including Cancel, leaves the name unchanged.
            if (name.Length > 0)
                _templateDb.UpdateCategoryName(name,
                    int.Parse(TP_Combo_templateCategories.SelectedItem.Tag.ToString()));
            LoadEmailCategories();
            LoadEmailTemplates(false);
        }

        /// <summary>
        /// Deletes the selected category after a Yes confirmation whose text warns that its
        /// templates go with it. The database call does the actual deletion.
        /// </summary>
        private void TP_Btn_DeleteCategory_Click(object sender, EventArgs e)
        {
            if (TP_Combo_templateCategories.Items.Count > 0)
            {
                if (MessageBox.Show(
                    @"Are you sure you want to delete the selected Category? All Templates Under This Category Will Be Deleted!",
                    @"Delete Category", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    _templateDb.DeleteCategory(int.Parse(TP_Combo_templateCategories.SelectedItem.Tag.ToString()));

                    // Reloads categories first so that LoadEmailTemplates reads the new category
                    // selection.
                    LoadEmailCategories();
                    LoadEmailTemplates(false);
                }
            }
        }

        /// <summary>
        /// Enables or disables every list-manager control at once. It is called with false before
        /// each background job starts.
        /// </summary>
        private void ToggleControlsForLoading(bool enabled)
        {
            LM_GridView_Emails.Enabled = enabled;
            LM_Btn_LoadContacts.Enabled = enabled;
            LM_Btn_NewList.Enabled = enabled;
            LM_Btn_RenameList.Enabled = enabled;
            LM_Btn_DeleteList.Enabled = enabled;
            LM_Btn_ExportList.Enabled = enabled;
            LM_Combo_Lists.Enabled = enabled;
            LM_btn_ListFromContatcs.Enabled = enabled;
            LM_GroupBox_ContactManage.Enabled = enabled;
        }

        /// <summary>
        /// Loads one list's contacts and counts, moving a progress bar forward. In count-only mode
        /// (LM_loadContacts false) the bar maximum is 5 and five steps are taken before returning,
        /// so it ends at 5/5. In full mode the maximum is 7, two more steps follow the grid work,
        /// and it ends at 7/7.
        /// </summary>
        private void LoadContacts(int listId)
        {
            try
            {
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Visible = true);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = 0);
                // LM_loadContacts is set by runLoadContacts before the worker starts.
                if (!LM_loadContacts)
                    _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Maximum = 5);
                else
                    _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Maximum = 7);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);


                var emailList = _listsDb.GetContactsByEmailList(listId);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);

                // The contacts are fetched and materialized in both modes, because the count label
                // needs them.
                var emailRecords = emailList.ToList();
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);

                var blockedContacts = _listsDb.GetBlockedContactsCountByList(listId);
                _helpers.InvokeIfRequired(LM_Lbl_BlockedEmails, () => LM_Lbl_BlockedEmails.Text = blockedContacts.ToString());
                _helpers.InvokeIfRequired(lblemailsCount, () => lblemailsCount.Text = emailRecords.Count.ToString());
                // Shown in both modes. In count-only mode it stays visible because the grid is
                // never bound.
                _helpers.InvokeIfRequired(LM_labelNoData, () => LM_labelNoData.Visible = true);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
                if (!LM_loadContacts) return;
                _helpers.InvokeIfRequired(LM_labelNoData, () => LM_labelNoData.Visible = false);
                
                // Only full mode queries duplicates. In count-only mode the label keeps the prompt
                // set by ClearEmailListsSource.
                var duplicateEmailsCount = _listsDb.GetDuplicateContactsCountByList(listId);
                _helpers.InvokeIfRequired(LM_lbl_DuplcateEmails,
                    () => LM_lbl_DuplcateEmails.Text = duplicateEmailsCount.ToString());
                
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);
                
                // The grid builds its columns from the record type's properties, so the header and
                // visibility lines below depend on that property order. An index out of range is
                // caught as L005.
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.DataSource = emailRecords);
                _helpers.InvokeIfRequired(LM_ProgressBar, () => LM_ProgressBar.Value1 = LM_ProgressBar.Value1 + 1);

                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[1].HeaderText = "First Name");
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[2].HeaderText = "Last Name");
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[3].HeaderText = "Email");
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[4].HeaderText = "Website");
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[5].HeaderText = "Blocked");
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[6].HeaderText = "Subscribed");

                // Columns 0, 7 and 8 are hidden. Only columns 1 to 6 get readable headers.
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[0].IsVisible = false);
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[7].IsVisible = false);
                _helpers.InvokeIfRequired(LM_GridView_Emails, () => LM_GridView_Emails.Columns[8].IsVisible = false);
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L005", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L005)", @"Error Loading Contacts",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts contact loading in the given mode. It stores the mode for LoadContacts, disables
        /// the controls, resets the grid and labels, shows the loading picture and starts
        /// LM_backgroundWorker_LoadEmails. BackgroundWorker.RunWorkerAsync throws
        /// InvalidOperationException if that worker is already busy.
        /// </summary>
        private void runLoadContacts(bool loadContacts)
        {
            LM_loadContacts = loadContacts;

            ToggleControlsForLoading(false);
            ClearEmailListsSource();

            // ClearEmailListsSource has just shown the no-data label, and it is hidden again while
            // loading runs.
            _helpers.InvokeIfRequired(LM_labelNoData, () => LM_labelNoData.Visible = false);
            LM_PicBx_Loading.Visible = true;
            LM_backgroundWorker_LoadEmails.RunWorkerAsync();
        }

        /// <summary>
        /// Resets the grid and the count and duplicate labels to their empty state, which is also
        /// shown after list reloads.
        /// </summary>
        private void ClearEmailListsSource()
        {
            LM_GridView_Emails.DataSource = null;
            _helpers.InvokeIfRequired(lblemailsCount, () => lblemailsCount.Text = "0");
            _helpers.InvokeIfRequired(LM_labelNoData, () => LM_labelNoData.Visible = true);
            _helpers.InvokeIfRequired(LM_lbl_DuplcateEmails,
                () => LM_lbl_DuplcateEmails.Text = "(Press Load Contacts To Get)");
        }

        private void LoadListsInUnSubscribersPage()
        {
            try
            {
                var emailListsResult = _listsDb.GetEmailLists();
                var emailLists = emailListsResult as EmailList[] ?? emailListsResult.ToArray();
                foreach (var list in emailLists)
                {
                    var item = new RadListDataItem {Text = list.ListName, Tag = list.Id};
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L004", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L004)", @"Error Loading Lists", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refills the campaign builder's list combo and selects the first list when any exist. Its
        /// errors share the L004 code.
        /// </summary>
        private void LoadListsInCampaignBuilder()
        {
            try
            {
                _helpers.InvokeIfRequired(CB_DropList_EmailLists, () => CB_DropList_EmailLists.Items.Clear());
                var emailListsResult = _listsDb.GetEmailLists();
                var emailLists = emailListsResult as EmailList[] ?? emailListsResult.ToArray();
                foreach (var list in emailLists)
                {
                    var listItem = new RadListDataItem {Text = list.ListName, Tag = list.Id};
                    _helpers.InvokeIfRequired(CB_DropList_EmailLists, () => CB_DropList_EmailLists.Items.Add(listItem));
                }
                // On an empty result, the selection is left untouched.
                if (emailLists.Any())
                    _helpers.InvokeIfRequired(CB_DropList_EmailLists,
                        () => CB_DropList_EmailLists.SelectedIndex = 0);
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L004", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L004)", @"Error Loading Lists", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refills the list manager combo and selects the first list, if any. Failures are logged
        /// as L001.
        /// </summary>
        private void LoadListsInListManager()
        {
            try
            {
                _helpers.InvokeIfRequired(LM_Combo_Lists, () => LM_Combo_Lists.Items.Clear());
                var emailListsResult = _listsDb.GetEmailLists();
                var emailLists = emailListsResult as EmailList[] ?? emailListsResult.ToArray();
                foreach (var list in emailLists)
                {
                    var listItem = new RadListDataItem {Text = list.ListName, Tag = list.Id};
                    _helpers.InvokeIfRequired(LM_Combo_Lists, () => LM_Combo_Lists.Items.Add(listItem));
                }
                if (emailLists.Any()) _helpers.InvokeIfRequired(LM_Combo_Lists, () => LM_Combo_Lists.SelectedIndex = 0);
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L001", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L001)", @"Error Loading Lists", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void BtnNewList_Click(object sender, EventArgs e)
        {
            try
            {
                // A limit of -1 means unlimited. Otherwise the combo's item count is compared with
                // the limit. For example, with a limit of 3 and three lists, 3 > 2 blocks the new
                // list.
                if (Properties.Settings.Default.l_listLimit != -1)
                {
                    if (LM_Combo_Lists.Items.Count > Properties.Settings.Default.l_listLimit - 1)
                    {
                        MessageBox.Show("You can add a maximum of " + Properties.Settings.Default.l_listLimit +
                                        " Lists in this version, Contact Support for more Info.", @"Email Lists Limit",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                var listName = Interaction.InputBox("List Name", "Add New Email List", "New Email List", -1, -1);
                if (listName.Length > 0)
                {
                    _listsDb.AddEmailList(listName);
                    // LM_AddListFlag stays false while both combos are refilled and the grid is
                    // cleared. It is set back to true before the final selection.
                    LM_AddListFlag = false;
                    LoadListsInListManager();
                    LoadListsInCampaignBuilder();
                    ClearEmailListsSource();
                    LM_AddListFlag = true;
                    // Selects the last combo item, which is the new list only if GetEmailLists
                    // returns it last.
                    if (LM_Combo_Lists.Items.Count > 0) LM_Combo_Lists.SelectedIndex = LM_Combo_Lists.Items.Count - 1;
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L002", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L002)", @"Error Creating New List", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the selected list after a Yes confirmation, unless a waiting or active campaign
        /// uses it. The delete itself runs on LM_backgroundWorker_DeleteEmailLIst, with the
        /// controls disabled.
        /// </summary>
        private void LM_Btn_DeleteList_Click(object sender, EventArgs e)
        {
            if (LM_Combo_Lists.SelectedItems.Count <= 0) return;
            if (MessageBox.Show(@"Are you sure you want to delete this Email List?", @"Delete Email List",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var selectedEmailListId = (int) LM_Combo_Lists.SelectedItem.Tag;
                var waitingCampaigns = _campaignsDb.GetWaitingActiveCampaignsList();
                var makeWaitingCampaigns = waitingCampaigns as Campaign[] ?? waitingCampaigns.ToArray();
                // A campaign is matched by its ListId against the combo item's Tag id.
                if (makeWaitingCampaigns.Any(campaign => campaign.ListId == selectedEmailListId))
                {
                    MessageBox.Show(@"This Email List is attached to an Active/Waiting Campaign! You can't delete",
                        @"Delete Email List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ToggleControlsForLoading(false);
                    LM_PicBx_Loading.Visible = true;
                    LM_backgroundWorker_DeleteEmailLIst.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It takes the list id from the combo selection and stores the
        /// database result in LM_DeleteFlag, which the completion handler reads.
        /// </summary>
        private void LM_backgroundWorker_DeleteEmailLIst_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LM_DeleteFlag = _listsDb.DeleteEmailList(int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString()));
        }

        /// <summary>
        /// Back on the form after the delete. It reloads both list combos with LM_AddListFlag
        /// cleared, clears the grid, re-enables the controls, reports the result from LM_DeleteFlag
        /// and selects the first remaining list.
        /// </summary>
        private void LM_backgroundWorker_DeleteEmailLIst_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LM_AddListFlag = false;
            LoadListsInListManager();
            LoadListsInCampaignBuilder();
            ClearEmailListsSource();
            LM_AddListFlag = true;
            ToggleControlsForLoading(true);
            LM_PicBx_Loading.Visible = false;
            if (LM_DeleteFlag)
            {
                MessageBox.Show(@"Operation Done! Email List Deleted", @"List Delete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(@"Operation Error! Please Contact Support", @"List Delete",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (LM_Combo_Lists.Items.Count > 0) LM_Combo_Lists.SelectedIndex = 0;
        }

        /// <summary>
        /// Renames the selected list and then reloads both list combos. Failures are logged as
        /// L003.
        /// </summary>
        private void BtnRenameList_Click(object sender, EventArgs e)
        {
            try
            {
                if (LM_Combo_Lists.SelectedItems.Count <= 0) return;
                var listName = Interaction.InputBox("Edit List Name", "List Name",
                    LM_Combo_Lists.SelectedItems[0].Text, -1, -1);
                // The index is saved before the reload, because LoadListsInListManager resets the
                // selection to 0. It is restored afterwards by position.
                var selectedListIndex = LM_Combo_Lists.SelectedIndex;
                // An empty result, including Cancel, skips the rename, but the combos are still
                // reloaded.
                if (listName.Length > 0)
                    _listsDb.RenameEmailList(listName, int.Parse(LM_Combo_Lists.SelectedItem.Tag.ToString()));
                LM_AddListFlag = false;
                LoadListsInListManager();
                LoadListsInCampaignBuilder();
                LM_AddListFlag = true;
                LM_Combo_Lists.SelectedIndex = selectedListIndex;
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("L003", ex.Message);
                MessageBox.Show("Error: " + ex.Message + " (ECODE:L003)", @"Error Renaming List", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
