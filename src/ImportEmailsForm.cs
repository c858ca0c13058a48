using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;

namespace SuperEmailSender;

/// <summary>
/// Imports contacts from a CSV file into one list. Columns, in this order: email, first name,
/// last name, website; only the email is required. A first row whose first field has no '@' is
/// taken as a header and skipped, and so is any row whose email does not look like an address.
/// </summary>
public partial class ImportEmailsForm : RadForm
{
    public ImportEmailsForm()
    {
        InitializeComponent();
    }

    public int ListId { get; set; }

    /// <summary>
    /// True once at least one contact was imported, so the caller knows to reload the grid.
    /// </summary>
    public bool OperationFlag { get; set; }

    private readonly DbWrapperEmails _listsDb = new();
    private readonly DbWrapperErrorLog _errorLogDb = new();
    private readonly HelperMethods _helpers = new();

    private static readonly Regex EmailPattern = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    // Results of the last run, written by the worker and read once it has completed.
    private int _imported;
    private int _skipped;
    private string _error;
    private bool _limitReached;

    private void radButtonBrowse_Click(object sender, EventArgs e)
    {
        if (openFileDialog1.ShowDialog() == DialogResult.OK)
        {
            textBoxFilePath.Text = openFileDialog1.FileName;
        }
    }

    private void radButtonImport_Click(object sender, EventArgs e)
    {
        if (textBoxFilePath.Text.Trim().Length == 0)
        {
            MessageBox.Show("Please Select a CSV File to Import");
            return;
        }

        if (!File.Exists(textBoxFilePath.Text.Trim()))
        {
            MessageBox.Show("File not found: " + textBoxFilePath.Text.Trim());
            return;
        }

        radButtonBrowse.Enabled = false;
        radButtonImport.Enabled = false;
        radButtonImport.Text = "...";
        labelStatus.Text = "Importing...";
        backgroundWorkerImport.RunWorkerAsync(textBoxFilePath.Text.Trim());
    }

    private void backgroundWorkerImport_DoWork(object sender, DoWorkEventArgs e)
    {
        _imported = 0;
        _skipped = 0;
        _error = null;
        _limitReached = false;
        try
        {
            // -1 means no limit; otherwise the list stops at l_contactslimit contacts.
            var contactsLimit = Properties.Settings.Default.l_contactslimit;
            var listCount = contactsLimit == -1 ? 0 : _listsDb.GetContactsByEmailList(ListId).Count();
            var lines = File.ReadAllLines((string)e.Argument, Encoding.UTF8);
            var delimiter = PickDelimiter(lines);
            var first = true;
            foreach (var line in lines)
            {
                if (line.Trim().Length == 0) continue;

                var fields = SplitCsvLine(line, delimiter);
                var email = fields.Count > 0 ? fields[0].Trim() : string.Empty;

                if (first)
                {
                    first = false;
                    if (!email.Contains("@")) continue;
                }

                if (!EmailPattern.IsMatch(email))
                {
                    _skipped++;
                    continue;
                }

                if (contactsLimit != -1 && listCount + _imported > contactsLimit - 1)
                {
                    _limitReached = true;
                    break;
                }

                var firstName = fields.Count > 1 ? fields[1].Trim() : string.Empty;
                var lastName = fields.Count > 2 ? fields[2].Trim() : string.Empty;
                var website = fields.Count > 3 ? fields[3].Trim() : string.Empty;

                var result = _listsDb.AddContact(email, firstName, lastName, website, ListId);
                if (result != "OK")
                {
                    // The rows before this one stay imported.
                    _error = result;
                    _errorLogDb.RecordErrorLogRecord("IM002", result);
                    break;
                }

                _imported++;
                if (_imported % 50 == 0)
                {
                    var count = _imported;
                    _helpers.InvokeIfRequired(labelStatus, () => labelStatus.Text = "Imported: " + count);
                }
            }
        }
        catch (Exception ex)
        {
            _error = ex.Message;
            _errorLogDb.RecordErrorLogRecord("IM001", ex.Message);
        }
    }

    private void backgroundWorkerImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (_imported > 0) OperationFlag = true;

        radButtonBrowse.Enabled = true;
        radButtonImport.Enabled = true;
        radButtonImport.Text = "Import";

        var summary = "Imported: " + _imported + ", skipped (no valid email): " + _skipped;
        if (_limitReached)
            summary += "\nYou can add a maximum of " + Properties.Settings.Default.l_contactslimit +
                       " Emails per list in this version, Contact Support for more Info.";
        labelStatus.Text = summary;

        if (_error != null)
        {
            MessageBox.Show("Error Importing Contacts (IM001), " + _error + "\n" + summary, "Import Contacts",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
            MessageBox.Show(summary, "Import Contacts", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    private void ImportEmailsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The caller reads OperationFlag as soon as the dialog closes, so it waits for the import.
        if (backgroundWorkerImport.IsBusy) e.Cancel = true;
    }

    /// <summary>
    /// Comma, unless the first non-empty line has no comma but a semicolon or tab.
    /// </summary>
    private static char PickDelimiter(IEnumerable<string> lines)
    {
        var firstLine = lines.FirstOrDefault(l => l.Trim().Length > 0) ?? string.Empty;
        if (firstLine.Contains(",")) return ',';
        if (firstLine.Contains(";")) return ';';
        if (firstLine.Contains("\t")) return '\t';
        return ',';
    }

    /// <summary>
    /// Splits one line on the delimiter outside double quotes; "" inside quotes is one quote.
    /// </summary>
    private static List<string> SplitCsvLine(string line, char delimiter)
    {
        var fields = new List<string>();
        var current = new StringBuilder();
        var inQuotes = false;
        for (var i = 0; i < line.Length; i++)
        {
            var c = line[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    current.Append(c);
                }
            }
            else if (c == '"')
            {
                inQuotes = true;
            }
            else if (c == delimiter)
            {
                fields.Add(current.ToString());
                current.Clear();
            }
            else
            {
                current.Append(c);
            }
        }

        fields.Add(current.ToString());
        return fields;
    }
}
