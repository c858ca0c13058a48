/*
 * Drives the main window's dialog forms end to end. Each test clicks a main-window button on a
 * background task, waits until the form it opens is visible, then fills and accepts that form on
 * the UI thread. It then waits for the click task to end and reads the result from the main
 * window's lists and grids and from the database wrappers. Open, Click, Set, Fill and Accept are
 * the shared steps, and Import and CreateUndelivered are internal so other test classes can reuse
 * them. Every control access goes through app.Ui, and each click task gets a 60-second limit, so a
 * form left open fails the test instead of hanging it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using SuperEmailSender;
using SuperEmailSender.DB;
using SuperEmailSender.Forms;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>The six forms the main window opens, driven as a user drives them.</summary>
    [Collection("ui")]
    public class FormsTests
    {
        /// <summary>
        /// Lets the reflection call in CreateUndelivered find Control.OnClick, which is protected,
        /// through the same flags used for public members.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void ServicesAddedThroughTheChooserAndEditedShowInTheList()
        {
            using var app = new AppHost().Licensed();
            // The chooser button picks which service form opens, and the lambda fills only the
            // fields that form owns, on top of the shared ones Fill sets.
            AddService<AddAmazonSesForm>(app, "radButtonAmazonSes", f =>
            {
                Fill(f, "Ses", "ses@example.com", "textBoxAccessKey", "AK", "textBoxSecret", "SK");
                Win.Get<RadDropDownList>(f, "CB_DropList_Region").SelectedIndex = 2;
            });
            AddService<AddSendGridForm>(app, "radButtonSendGrid", f => Fill(f, "Grid", "grid@example.com", "textBoxApiKey", "SG.1"));
            AddService<AddPostalApiFrm>(app, "radButtonPostal", f =>
                Fill(f, "Post", "post@example.com", "textBoxServerAddress", "http://127.0.0.1:8025/", "textBoxApiKey", "PK"));

            // Each row is name, type, from address, from name, reply-to and total sent. The from
            // name is the friendly name plus " sender", as Fill builds it, and new services start
            // at 0 sent.
            Assert.Equal(new[]
            {
                "Ses|AmazonSes|ses@example.com|Ses sender|reply@example.com|0",
                "Grid|SendGrid|grid@example.com|Grid sender|reply@example.com|0",
                "Post|Postal|post@example.com|Post sender|reply@example.com|0"
            }, ServiceRows(app));
            using (var db = new DbWrapperSmtp())
            {
                // Each list item's Tag holds the parent service id used to look up the
                // type-specific record, and items appear in the order they were added.
                var ids = app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items.Select(i => (int)i.Tag).ToArray());
                var ses = db.GetSesServiceByParentId(ids[0]);
                Assert.Equal(("AK", "SK", 2), (ses.ApiKey, ses.ApiSecret, ses.Region));
                Assert.Equal("SG.1", db.GetSendGridServiceByParentId(ids[1]).ApiKey);
                var postal = db.GetPostalServiceByParentId(ids[2]);
                // The server address was entered with a trailing slash and comes back without it,
                // so saving the Postal form trims it.
                Assert.Equal(("http://127.0.0.1:8025", "PK"), (postal.Address, postal.ApiKey));
            }

            // Edit: the form opens with the stored values; the saved ones show in the list.
            app.Ui(() => app.Get<RadListView>("radListViewSMTPs").SelectedIndex = 0);
            Task click = null;
            // The edit click is kept in click so its completion can be awaited after Accept, since
            // the click task ends only once the form is done.
            var edit = Open<AddAmazonSesForm>(app, () => click = Click(app, "radButtonEditSMTP"));
            Assert.Equal(("Ses", 2), app.Ui(() => (Win.Get<TextBox>(edit, "TxtBxFriendlyName").Text, Win.Get<RadDropDownList>(edit, "CB_DropList_Region").SelectedIndex)));
            app.Ui(() =>
            {
                // Only the secret is replaced here, so the access key must keep its stored value
                // "AK". The region index also moves from 2 to 1, and both changes are checked
                // below.
                Fill(edit, "Ses 2", "new@example.com", "textBoxSecret", "SK2");
                Win.Get<RadDropDownList>(edit, "CB_DropList_Region").SelectedIndex = 1;
                Accept(edit);
            });
            Assert.True(click.Wait(60000));
            Assert.Contains("Amazon SES Service Updated", app.LastDialog);
            // Changing the friendly name also changes the derived from name, to "Ses 2 sender".
            Assert.Equal("Ses 2|AmazonSes|new@example.com|Ses 2 sender|reply@example.com|0", ServiceRows(app)[0]);
            using (var db = new DbWrapperSmtp())
            {
                var ses = db.GetSesServiceByParentId(app.Ui(() => (int)app.Get<RadListView>("radListViewSMTPs").Items[0].Tag));
                Assert.Equal(("AK", "SK2", 1), (ses.ApiKey, ses.ApiSecret, ses.Region));
            }
        }

        [Fact]
        public void ContactIsAddedEditedAndRefusedWhenItsAddressIsInTheList()
        {
            using var app = new AppHost().Licensed();
            // InputAnswer supplies the name typed into the new-list prompt, so the contact buttons
            // have a selected list to work on.
            app.InputAnswer = "Friends";
            app.Click("LM_Btn_NewList");

            Task click = null;
            var add = Open<EditContactFrm>(app, () => click = Click(app, "LM_Btn_AddContact"));
            app.Ui(() =>
            {
                Set(add, "textBoxEmail", "ann@example.com", "textBoxFirstName", "Ann", "textBoxLastName", "Lee", "textBoxWebsite", "ann.example");
                Accept(add);
            });
            Assert.True(click.Wait(60000));
            // Columns are first, last, email, website, blocked, subscribed. A newly added contact
            // shows blocked False and subscribed True.
            Assert.Equal(new[] { "Ann|Lee|ann@example.com|ann.example|False|True" }, ContactRows(app));

            // Selecting the row first is what lets Edit Contact open the form loaded with that
            // contact's stored values.
            app.Ui(() => app.Get<RadGridView>("LM_GridView_Emails").Rows[0].IsSelected = true);
            var edit = Open<EditContactFrm>(app, () => click = Click(app, "LM_Btn_EditContact"));
            Assert.Equal(("ann@example.com", "Lee"), app.Ui(() => (Win.Get<TextBox>(edit, "textBoxEmail").Text, Win.Get<TextBox>(edit, "textBoxLastName").Text)));
            app.Ui(() =>
            {
                Set(edit, "textBoxFirstName", "Anna");
                Win.Get<CheckBox>(edit, "checkBoxBlocked").Checked = true;
                Accept(edit);
            });
            Assert.True(click.Wait(60000));
            Assert.Contains("Contact Updated", app.LastDialog);
            Assert.Equal(new[] { "Anna|Lee|ann@example.com|ann.example|True|True" }, ContactRows(app));

            // The second add reuses an address already in the list. The form shows the refusal and
            // stays open, so the test closes it before the click task can finish.
            var again = Open<EditContactFrm>(app, () => click = Click(app, "LM_Btn_AddContact"));
            app.Ui(() =>
            {
                Set(again, "textBoxEmail", "ann@example.com");
                Accept(again);
            });
            Assert.Contains("Already in the List", app.LastDialog);
            app.Ui(() => again.Close());
            Assert.True(click.Wait(60000));
            // After the refusal the list still holds exactly one contact.
            Assert.Single(ContactRows(app));
        }

        [Fact]
        public void CsvOfThreeContactsIsImportedIntoTheList()
        {
            using var app = new AppHost().Licensed();
            app.InputAnswer = "Imported";
            app.Click("LM_Btn_NewList");
            // The three CSV rows include an empty last name and website and a quoted field
            // containing a comma. All three count as imported.
            Assert.Equal("Imported: 3, skipped (no valid email): 0", Import(app));

            // The grid and count already show the import, so the rows are read without clicking
            // Load Contacts again.
            Assert.Equal("3", app.Ui(() => app.Get<Control>("lblemailsCount").Text));
            Assert.Equal(new[]
            {
                "Ann|Lee|ann@example.com|ann.example|False|True",
                "Bob||bob@example.com||False|True",
                "Cy, Jr|Moe|cy@example.com|cy.example|False|True"
            }, ContactRows(app, load: false));
        }

        [Fact]
        public void ListIsMadeOfTheCampaignsUndeliveredContacts()
        {
            using var app = new AppHost().Licensed();
            app.Click("LOG_Btn_LoadCampaings"); // the archive is still empty
            var lists = new DbWrapperEmails();
            var listId = lists.AddEmailList("Customers");
            // Adding a, b, c and d in order to a fresh list gives them contact ids 1 to 4, which
            // the block call below relies on.
            foreach (var address in new[] { "a@example.com", "b@example.com", "c@example.com", "d@example.com" })
                lists.AddContact(address, "F", "L", "", listId);
            int campaignId;
            using (var campaigns = new DbWrapperCampaigns())
            {
                // Thread count 1 matches the single thread "0" whose sent records are written
                // below. Status 2 is what this test sets so the Logs grid lists the campaign.
                campaignId = campaigns.AddCampaign("Spring", listId, DateTime.Now, 0, false, 0, false, true, 4, 0, 0);
                campaigns.UpdateCampaignThreadCount(campaignId, 1);
                campaigns.UpdateCampaignStatus(2, campaignId);
            }
            // Thread 0's sent records, as SendCampaignThread writes them.
            var logs = new DbWrapperCampaignLogs();
            foreach (var c in lists.GetContactsByEmailList(listId).Where(c => c.EmailAddress is "a@example.com" or "c@example.com"))
                logs.AddCampaignSentRecord(campaignId, c.Id, c.EmailAddress, "0");
            // a and c were sent and d is blocked, so b is the only contact left undelivered. That
            // is why the dialog reports 1 contact.
            lists.BlockEmailRecord(4, listId); // d was never a recipient

            Assert.True(CreateUndelivered(app, "Spring undelivered").Wait(60000));

            Assert.Equal("Operation Done, List Created with 1 Contacts", app.LastDialog);
            var made = lists.GetEmailLists().Single(l => l.ListName == "Spring undelivered");
            Assert.Equal(new[] { "b@example.com" }, lists.GetContactsByEmailList(made.Id).Select(c => c.EmailAddress));
            // The new list also appears in the Lists page drop-down without a reload.
            Assert.Contains("Spring undelivered", app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").Items.Select(i => i.Text).ToArray()));
        }

        /// <summary>Imports a CSV of three contacts into the selected list; returns the summary shown.</summary>
        internal static string Import(AppHost app)
        {
            // A fixed name in the temp folder, rewritten on every call, so each import reads
            // exactly these rows.
            var csv = Path.Combine(Path.GetTempPath(), "forms-tests-three.csv");
            File.WriteAllLines(csv, new[]
            {
                "email,first name,last name,website",
                "ann@example.com,Ann,Lee,ann.example",
                "bob@example.com,Bob,,",
                "\"cy@example.com\",\"Cy, Jr\",Moe,cy.example"
            });
            Task click = null;
            var import = Open<ImportEmailsForm>(app, () => click = Click(app, "LM_Btn_ImportContacts"));
            app.Ui(() =>
            {
                Set(import, "textBoxFilePath", csv);
                Win.Get<Button>(import, "radButtonImport").PerformClick();
            });
            // Importing runs apart from the form, so the summary dialog is polled for. The form is
            // closed only afterwards, which lets the click task end.
            AppHost.WaitFor(() => app.LastDialog?.StartsWith("Imported: ") == true);
            var summary = app.LastDialog;
            app.Ui(() => import.Close());
            Assert.True(click.Wait(60000));
            return summary;
        }

        /// <summary>Logs page: the first archived campaign selected, List From Undelivered with this name clicked.</summary>
        internal static Task CreateUndelivered(AppHost app, string name)
        {
            app.Click("LOG_Btn_LoadCampaings");
            app.Ui(() =>
            {
                var grid = app.Get<RadGridView>("LOG_radGridView_CampaingsList");
                grid.Rows[0].IsSelected = true;
                // Selecting a row does not raise the grid's Click, so OnClick is invoked directly
                // to run the page's handler, which takes the selected campaign.
                typeof(Control).GetMethod("OnClick", All).Invoke(grid, new object[] { EventArgs.Empty });
            });
            Task click = null;
            var form = Open<CreateListUndeliveredFrm>(app, () => click = Click(app, "LOG_Btn_CreateListFromUnDelivered"));
            app.Ui(() =>
            {
                Set(form, "textBoxListName", name);
                Win.Get<Button>(form, "radButtonCreate").PerformClick();
            });
            // Returns the click task without waiting, so the caller can wait on it and then read
            // the dialog it left.
            return click;
        }

        // Delivery Services page: Add, the chooser's button, then the service form filled and accepted.
        private static void AddService<T>(AppHost app, string chooserButton, Action<T> fill) where T : Form
        {
            Task click = null;
            var chooser = Open<SmtpServiceSelectFrm>(app, () => click = Click(app, "radButtonAddSMTP"));
            // The chooser's button is clicked through BeginInvoke, so the Ui call returns before
            // that button's handler runs. A handler that shows the next form and waits for it
            // would otherwise keep Ui, and so Open's polling, from returning.
            var form = Open<T>(app, () => app.Ui(() => chooser.BeginInvoke(new Action(Win.Get<Button>(chooser, chooserButton).PerformClick))));
            app.Ui(() => { fill(form); Accept(form); });
            // The Add click finishes only after both the chooser and the service form are done.
            Assert.True(click.Wait(60000));
        }

        /// <summary>Runs <paramref name="open"/> and waits for the form of type T it opens.</summary>
        private static T Open<T>(AppHost app, Action open) where T : Form
        {
            open();
            T form = null;
            // Polls on the UI thread for the first visible open form of type T, so a form already
            // closed or hidden is never returned.
            AppHost.WaitFor(() => (form = app.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible))) != null);
            return form;
        }

        /// <summary>
        /// Runs the click off the calling thread, because a button whose handler shows a form
        /// returns only once that form closes. The returned task marks that moment.
        /// </summary>
        private static Task Click(AppHost app, string button) => Task.Run(() => app.Click(button));


        private static void Set(Form form, params string[] namesAndTexts)
        {
            // Takes name and text pairs, so an odd count reads past the end of the array and
            // throws.
            for (var i = 0; i < namesAndTexts.Length; i += 2) Win.Get<TextBox>(form, namesAndTexts[i]).Text = namesAndTexts[i + 1];
        }

        // The fields every service form shares, then the form's own.
        private static void Fill(Form form, string name, string from, params string[] own)
        {
            // Every service form has these four text boxes. The from name and reply-to are
            // derived, so the expected list rows can be written from the name and address alone.
            Set(form, "TxtBxFriendlyName", name, "textBoxFromName", name + " sender", "textBoxFromEmail", from, "textBoxReplyTo", "reply@example.com");
            Set(form, own);
        }

        /// <summary>
        /// All the dialog forms used here name their confirm button radButtonAccept.
        /// </summary>
        private static void Accept(Form form) => Win.Get<Button>(form, "radButtonAccept").PerformClick();

        // Name, type, from, from name, reply-to, total sent.
        private static string[] ServiceRows(AppHost app) => app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items
            .Select(i => string.Join("|", Enumerable.Range(0, 6).Select(k => i[k]))).ToArray());

        // First, last, email, website, blocked, subscribed, as the contact grid shows them after Load Contacts.
        private static string[] ContactRows(AppHost app, bool load = true)
        {
            // Clicking Load Contacts re-reads the selected list from the database before the grid
            // is read.
            if (load) app.Click("LM_Btn_LoadContacts");
            return app.Ui(() => app.Get<RadGridView>("LM_GridView_Emails").Rows
                .Select(r => string.Join("|", Enumerable.Range(1, 6).Select(k => r.Cells[k].Value))).ToArray());
        }
    }
}
