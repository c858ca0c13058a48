/*
 * Tests the Lists page against a fresh data folder per test. Each seeds lists and contacts through
 * the database wrappers, reloads the page, clicks its buttons and then checks the page's labels,
 * grid and drop-down together with the stored records. Many handlers work through background
 * workers, so Until polls for the visible outcome and then waits for any worker still running. The
 * last two tests check that licence limits and waiting campaigns make the work pages refuse adds
 * and deletes.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using SuperEmailSender;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>Lists page: lists and their contacts, and the limits and delete refusals of the work pages.</summary>
    [Collection("ui")]
    public class ListTests
    {
        [Fact]
        public void NewRenameAndDeleteList()
        {
            using var app = new AppHost().Licensed();
            TemplateTests.Add(app, "LM_Btn_NewList", "Customers");
            TemplateTests.Add(app, "LM_Btn_NewList", "Leads");
            // Rename acts on the selected list, which is the one added last, so Leads becomes
            // Prospects and index 1 stays selected.
            TemplateTests.Add(app, "LM_Btn_RenameList", "Prospects");
            Assert.Equal(new[] { "Customers", "Prospects" }, Lists(app));
            Assert.Equal(1, app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").SelectedIndex));

            app.Click("LM_Btn_DeleteList");
            Until(app, () => app.LastDialog == "Operation Done! Email List Deleted");
            Assert.Equal(new[] { "Customers" }, Lists(app));
            var db = new DbWrapperEmails();
            Assert.Equal("Customers", db.GetEmailLists().Single().ListName);
            // Deleting Prospects, which had list id 2, leaves a deleted-list record with that id.
            Assert.Equal(2, db.GetDeletedRecords().Single().ListId);
        }

        [Fact]
        public void LoadContactsShowsContactsBlockedAndDuplicates()
        {
            using var app = new AppHost().Licensed();
            // a appears three times, so the list holds 5 contacts with 2 extra copies. Blocking
            // contact id 5, which is c, makes the counts "5 1 2": total, blocked, duplicates.
            var id = Seed(app, "a@example.com", "b@example.com", "a@example.com", "a@example.com", "c@example.com");
            new DbWrapperEmails().BlockEmailRecord(5, id);
            app.Click("LM_Btn_LoadContacts");
            Assert.Equal("5 1 2", Counts(app));
            Assert.Equal("Email", app.Ui(() => app.Get<RadGridView>("LM_GridView_Emails").Columns[3].HeaderText));
            // Row 4 is c, and cell 5 is its blocked column.
            Assert.Equal(true, app.Ui(() => app.Get<RadGridView>("LM_GridView_Emails").Rows[4].Cells[5].Value));
        }

        [Fact]
        public void ExportWritesTheGridToTheChosenCsvFile()
        {
            using var app = new AppHost().Licensed();
            // The second address contains a comma, which the export must quote.
            Seed(app, "a@example.com", "b,c@example.com");
            app.Click("LM_Btn_LoadContacts");
            var file = Path.Combine(AppHost.DataDir, "export.csv");
            Win.Dialogs(app, () => app.Click("LM_Btn_ExportList"), f => f.Text == "Save As" ? () =>
            {
                // The save dialog's file-name box starts with "Email_List". The full target path
                // replaces it before Save is pressed.
                f.Controls.OfType<ComboBox>().First(c => c.Text == "Email_List").Text = file;
                f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            } : null);
            Until(app, () => app.LastDialog == "Operation Done!");
            Assert.Equal(new[] { "First Name,Last Name,Email,Website,Blocked,Subscribed", "F,L,a@example.com,site,False,True", "F,L,\"b,c@example.com\",site,False,True" },
                File.ReadAllLines(file));

            // A file that cannot be written is reported, not announced as done.
            app.Ui(() =>
            {
                // Points the export at a folder that does not exist and runs the export worker
                // directly, skipping the save dialog.
                typeof(MainFrm).GetField("LM_exportFileName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app.Form, Path.Combine(AppHost.DataDir, "missing", "export.csv"));
                app.Get<BackgroundWorker>("LM_backgroundWorker_ExportList").RunWorkerAsync();
            });
            Until(app, () => app.LastDialog != "Operation Done!");
            Assert.StartsWith("Error Exporting Contacts (", app.LastDialog);
        }

        [Fact]
        public void BlockUnblockAndDeleteSelectedContacts()
        {
            using var app = new AppHost().Licensed();
            var id = Seed(app, "a@example.com", "b@example.com", "c@example.com");
            app.Click("LM_Btn_LoadContacts");
            // Rows 0 and 1 get blocked, so the counts go from "3 0" to "3 2". Then unblocking row
            // 0 leaves 1 blocked, and deleting row 2 leaves 2 contacts.
            Pick(app, 0, 1);
            app.Click("LM_Btn_BlockEmails");
            // The grid is reloaded before each new pick, so row indexes match the stored contacts
            // again.
            Until(app, () => Counts(app).StartsWith("3 2"));
            app.Click("LM_Btn_LoadContacts");
            Pick(app, 0);
            app.Click("LM_Btn_UnblockEmails");
            Until(app, () => Counts(app).StartsWith("3 1"));
            app.Click("LM_Btn_LoadContacts");
            Pick(app, 2);
            app.Click("LM_Btn_DeleteContacts");
            Until(app, () => Counts(app).StartsWith("2 1"));
            Assert.Equal(new[] { "a@example.com False", "b@example.com True" },
                new DbWrapperEmails().GetContactsByEmailList(id).Select(c => c.EmailAddress + " " + c.Blocked));
        }

        [Fact]
        public void RemoveDuplicatesKeepsOneOfEachAddress()
        {
            using var app = new AppHost().Licensed();
            var id = Seed(app, "a@example.com", "b@example.com", "a@example.com", "a@example.com");
            app.Click("LM_Btn_LoadContacts");
            app.Click("LM_Btn_removeDuplicates");
            Until(app, () => app.Dialogs.Contains("Remove Duplicates Operation Finished"));
            app.Click("LM_Btn_LoadContacts"); // the option to reload after a change is off
            Assert.Equal("2 0 0", Counts(app));
            // The first copy of each address survives: a keeps id 1 and b keeps id 2, while ids 3
            // and 4 are removed.
            Assert.Equal(new[] { 1, 2 }, new DbWrapperEmails().GetContactsByEmailList(id).Select(c => c.Id));

            // A list file that cannot be read is reported as an error, not as finished.
            new DbWrapperEmails().AddContact("b@example.com", "F", "L", "site", id);
            app.Click("LM_Btn_LoadContacts");
            // Filling the list's segment file with 8192 'x' characters leaves nothing a database
            // reader can open.
            File.WriteAllText(Path.Combine(AppHost.DataDir, "segments", id + "_SEGMENT"), new string('x', 8192)); // one page of no database
            app.Dialogs.Clear();
            app.Click("LM_Btn_removeDuplicates");
            Until(app, () => app.Dialogs.Count > 1);
            // The first dialog after the clear is not checked, and the error is expected second.
            Assert.Equal("Remove Duplicates Operation Error, Please contact support", app.Dialogs[1]);
        }

        [Fact]
        public void NewListFromSelectedContacts()
        {
            using var app = new AppHost().Licensed();
            Seed(app, "a@example.com", "b@example.com", "c@example.com");
            app.Click("LM_Btn_LoadContacts");
            Pick(app, 0, 2);
            app.InputAnswer = "Picked";
            // InputAnswer names the new list. It takes id 2, and the test expects it to be
            // selected and to hold only the picked rows.
            app.Click("LM_btn_ListFromContatcs");
            Until(app, () => Lists(app).Length == 2);
            Assert.Equal("Operation Done, List Created", app.LastDialog);
            Assert.Equal("Picked", app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").SelectedItem.Text));
            Assert.Equal(new[] { "a@example.com", "c@example.com" }, new DbWrapperEmails().GetContactsByEmailList(2).Select(c => c.EmailAddress));
        }

        [Fact]
        public void LicenceLimitsRefuseOneListContactAndServiceTooMany()
        {
            // A limit of 2 applies to lists, contacts per list and delivery servers alike.
            using var app = new AppHost().Licensed(2);
            Seed(app, "a@example.com", "b@example.com");
            TemplateTests.Add(app, "LM_Btn_NewList", "Two");
            TemplateTests.Add(app, "LM_Btn_NewList", "Three");
            // Seed made the first list and "Two" the second, so "Three" is refused.
            Assert.Equal("You can add a maximum of 2 Lists in this version, Contact Support for more Info.", app.LastDialog);
            Assert.Equal(2, Lists(app).Length);

            app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").SelectedIndex = 0);
            // Selecting a list starts loading it, and the add and import clicks must see its two
            // contacts.
            app.WaitWorkers();
            app.Click("LM_Btn_AddContact");
            Assert.Contains("maximum of 2 Emails per list", app.LastDialog);
            app.Dialogs.Clear();
            app.Click("LM_Btn_ImportContacts");
            Assert.Contains("maximum of 2 Emails per list", app.LastDialog);

            using (var db = new DbWrapperSmtp())
                for (var i = 0; i < 2; i++) db.AddDeliveryServer("S" + i, DeliveryServiceType.Smtp, "N", "n@example.com", "r@example.com", 0);
            app.Click("radButtonRefreshSMTPs");
            // If the chooser opens anyway it is closed at once, so a missing refusal fails on the
            // assertion instead of leaving a form open.
            Win.Dialogs(app, () => app.Click("radButtonAddSMTP"), f => f is SmtpServiceSelectFrm ? f.Close : null);
            Assert.Equal("You can add a maximum of 2 Servers in this version, Contact Support for more Info.", app.LastDialog);
        }

        [Fact]
        public void DeletesAreRefusedWhileAWaitingCampaignUsesTheServiceTemplateOrList()
        {
            using var app = new AppHost().Licensed();
            var list = Seed(app, "a@example.com");
            TemplateTests.Add(app, "TP_Btn_AddCategory", "News");
            TemplateTests.Add(app, "TP_Btn_AddTemplate", "Welcome");
            int service;
            using (var db = new DbWrapperSmtp())
                service = db.AddDeliveryServer("Office", DeliveryServiceType.Smtp, "N", "n@example.com", "r@example.com", 0);
            app.Click("radButtonRefreshSMTPs");
            var campaigns = new DbWrapperCampaigns();
            // The campaign uses the list, template 1 and the service, all still in the state
            // AddCampaign gives it, which the refusals treat as waiting.
            var campaign = campaigns.AddCampaign("Spring", list, System.DateTime.Now, 0, false, 0, false, true, 1, 0, 0);
            campaigns.AddCampaignDeliveryServicesRecord(campaign, service);
            campaigns.AddCampaignTemplate(campaign, 1);

            app.Ui(() => app.Get<RadListView>("radListViewSMTPs").SelectedIndex = 0);
            foreach (var button in new[] { "radButtonDeleteSMTP", "TP_Btn_DeleteTemplate", "LM_Btn_DeleteList" })
            {
                app.Click(button);
                Assert.Contains("attached to an Active/Waiting Campaign! You can't delete", app.LastDialog);
            }
            Assert.Equal(1, app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items.Count));
            Assert.Single(new DbWrapperTemplates().GetAllTemplates());
            Assert.Single(Lists(app));

            // Status 3 is the one RunCampaigns in LogsTests sees on its finished campaigns. With
            // it set, the list delete is no longer refused.
            campaigns.UpdateCampaignStatus(3, campaign);
            app.Click("LM_Btn_DeleteList");
            Until(app, () => Lists(app).Length == 0);
        }

        /// <summary>A list with contacts, made as the import form makes them, shown as at start-up.</summary>
        private static int Seed(AppHost app, params string[] emails)
        {
            var db = new DbWrapperEmails();
            var id = db.AddEmailList("Customers");
            foreach (var email in emails) db.AddContact(email, "F", "L", "site", id);
            // The contacts were written straight to the database, so the page's list loader is run
            // to show them as at start-up.
            app.Call("LoadListsInListManager");
            app.WaitWorkers();
            return id;
        }

        /// <summary>Waits for what a handler's workers show, then for any worker they start after.</summary>
        private static void Until(AppHost app, System.Func<bool> shown)
        {
            // Waits for the visible outcome first. The handler's workers can start another worker
            // after it, and WaitWorkers catches that one too.
            AppHost.WaitFor(shown);
            app.WaitWorkers();
        }

        private static void Pick(AppHost app, params int[] rows) => app.Ui(() =>
        {
            var grid = app.Get<RadGridView>("LM_GridView_Emails");
            // Sets every row's selection, so rows picked in an earlier step are cleared.
            for (var i = 0; i < grid.RowCount; i++) grid.Rows[i].IsSelected = rows.Contains(i);
        });

        private static string Counts(AppHost app) => app.Ui(() =>
            string.Join(" ", new[] { "lblemailsCount", "LM_Lbl_BlockedEmails", "LM_lbl_DuplcateEmails" }.Select(n => app.Get<Control>(n).Text)));

        private static string[] Lists(AppHost app) =>
            app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").Items.Select(i => i.Text).ToArray());
    }
}
