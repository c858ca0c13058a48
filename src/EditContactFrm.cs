using System;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

public partial class EditContactFrm : RadForm
{
    public EditContactFrm()
    {
        InitializeComponent();
    }

    public bool IsEditing { get; set; }
    public int ContactId { get; set; }
    public int ListId { get; set; }

    /// <summary>
    /// True once a contact was added or updated, so the caller knows to reload the grid.
    /// </summary>
    public bool OperationFlag { get; set; }

    private readonly DbWrapperEmails _listsDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();

    /// <summary>
    /// Returns true when the address is blank, so true means "stop". Names and website are
    /// optional. The address is not checked while editing, where it cannot be changed.
    /// </summary>
    private bool CheckBoxesIfEmpty()
    {
        if (IsEditing) return false;

        if (textBoxEmail.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Enter Email Address");
            return true;
        }

        return false;
    }

    private void radButtonAccept_Click(object sender, EventArgs e)
    {
        if (CheckBoxesIfEmpty()) return;

        radButtonAccept.Enabled = false;
        radButtonAccept.Text = "...";
        try
        {
            string result;
            if (IsEditing)
            {
                // The address is kept as stored; UpdateContact does not take it.
                result = _listsDb.UpdateContact(textBoxFirstName.Text.Trim(), textBoxLastName.Text.Trim(),
                    textBoxWebsite.Text.Trim(), checkBoxBlocked.Checked, ContactId, ListId,
                    checkBoxSubscribed.Checked);
            }
            else
            {
                var email = textBoxEmail.Text.Trim();
                // "YES" refuses the add, "NO" allows it, anything else is an error message.
                var exists = _listsDb.CheckIfContactExists(email, ListId);
                if (exists == "YES")
                {
                    MessageBox.Show("This Email Address is Already in the List", "Add Contact",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    radButtonAccept.Enabled = true;
                    radButtonAccept.Text = "Save";
                    return;
                }

                if (exists != "NO")
                {
                    throw new Exception(exists);
                }

                result = _listsDb.AddContact(email, textBoxFirstName.Text.Trim(), textBoxLastName.Text.Trim(),
                    textBoxWebsite.Text.Trim(), ListId);
            }

            if (result != "OK")
            {
                throw new Exception(result);
            }

            OperationFlag = true;
            if (IsEditing)
            {
                MessageBox.Show("Good Job! Contact Updated", "Edit Contact", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Save";
            Close();
        }
        catch (Exception ex)
        {
            _errorLogDb.RecordErrorLogRecord("EC002", ex.Message);
            MessageBox.Show("Error Saving Contact (EC002), " + ex.Message, IsEditing ? "Edit Contact" : "Add Contact",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            radButtonAccept.Enabled = true;
            radButtonAccept.Text = "Save";
        }
    }

    private void EditContactFrm_Load(object sender, EventArgs e)
    {
        // Blocked and Subscribed only apply to a stored contact; a new one starts unblocked and
        // subscribed (AddContact).
        checkBoxBlocked.Visible = IsEditing;
        checkBoxSubscribed.Visible = IsEditing;

        if (!IsEditing)
        {
            Text = @"Add New Contact";
            label1.Text = @"New Contact";
            return;
        }

        Text = @"Edit Contact";
        label1.Text = @"Edit Contact";
        textBoxEmail.ReadOnly = true;
        var contact = _listsDb.GetContactById(ContactId, ListId);
        textBoxEmail.Text = contact.EmailAddress;
        textBoxFirstName.Text = contact.FirstName;
        textBoxLastName.Text = contact.LastName;
        textBoxWebsite.Text = contact.WebSite;
        checkBoxBlocked.Checked = contact.Blocked;
        checkBoxSubscribed.Checked = contact.Subscribed;
    }
}
