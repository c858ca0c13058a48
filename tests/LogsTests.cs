/*
 * Tests the Logs page and start-up file cleaning on campaigns made and run through the program's
 * own pages. RunCampaigns stores one SMTP service and template, builds one simulation campaign per
 * name in the campaign builder, runs each from the campaigns page and waits until none is running.
 * The first test walks the archive grid, the selected campaign's logs, threads and sent list, then
 * deletes and clears. The second deletes a campaign and a list, restarts on the same data folder
 * and checks that cleaning removes only their files. ErrorCodes reads the error log database
 * directly for other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LiteDB;
using MailKit.Security;
using SuperEmailSender.DB;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Logs page and start-up cleaning, on simulation campaigns made and run as the
    /// program does (they need the SMTP stand-in as .ci/run starts it: 127.0.0.1, port SES_SMTP_PORT
    /// or 2525, user tester / secret).
    /// </summary>
    [Collection("ui")]
    public class LogsTests
    {
        [Fact]
        public void LogsPageShowsRunCampaignsThreadsAndSentListsThenDeletesAndClears()
        {
            using var app = new AppHost().Licensed();
            var ids = RunCampaigns(app, "First", "Second");
            var camps = app.Get<DbWrapperCampaigns>("_campaignsDb");
            // A campaign that is never run stays waiting, and the archive grid must leave it out.
            camps.AddCampaign("Waiting", 1, DateTime.Now, 0, false, 0, true, true, 0, 0, 0);

            app.Click("LOG_Btn_LoadCampaings");
            Assert.Equal(ids, GridIds(app)); // the waiting campaign is not archived
            // Row 0 is selected, so raising the grid's click loads "First" into the page's detail
            // controls.
            app.Ui(() => Raise(app.Get<RadGridView>("LOG_radGridView_CampaingsList"), "OnClick"));
            Assert.Equal("First", app.Ui(() => app.Get<Control>("LOG_lbl_SelectedCampaign").Text));
            Assert.True(app.Ui(() => app.Get<Control>("LOG_lbl_simulated").Visible));
            Assert.Contains(app.Ui(() => app.Get<RadListView>("LOG_radlist_Logs").Items.Select(i => i[4]).ToList()), l => (string)l == "Campaign Started!");
            var threads = app.Get<RadDropDownList>("LOG_dropDown_Threads");
            Assert.Equal(new[] { "Thread 0" }, app.Ui(() => threads.Items.Select(i => i.Text).ToArray()));
            Assert.Equal(0, app.Ui(() => threads.SelectedIndex)); // its logs are loaded at once
            Assert.Contains(app.Ui(() => app.Get<RadListView>("LOG_radListView_SendingLog").Items.Select(i => i[5]).ToList()), l => (string)l == "Done!");
            Assert.Equal("2", app.Ui(() => app.Get<Control>("LOG_lbl_ThreadEmailsSent").Text));
            // Each list holds c0 and c1, and both reached the sent log of thread 0.
            Assert.Equal(new[] { "c0@example.com", "c1@example.com" }, app.Ui(() => app.Get<RadListView>("LOG_radListView_SentLog").Items.Select(i => (string)i[1]).OrderBy(e => e).ToArray()));

            app.Answer = DialogResult.No;
            app.Click("LOG_Btn_DeleteCampaign");
            // With No as the answer to the confirmation, nothing is deleted.
            Assert.Equal(ids, GridIds(app));
            app.Answer = DialogResult.Yes;
            app.Click("LOG_Btn_DeleteCampaign");
            Assert.Equal(new[] { ids[1] }, GridIds(app));
            Assert.Null(camps.GetCampaign(ids[0]));
            app.Click("LOG_Btn_ClearLogs");
            Assert.Empty(GridIds(app));
            Assert.Equal("Waiting", camps.GetAllCampaignsList().Single().Name);
            // Both run campaigns, the one deleted and the one cleared, left deleted records in the
            // order they went.
            Assert.Equal(ids, app.Get<DbWrapperCampaignLogs>("_campaignsLogDb").GetDeletedRecords().Select(d => d.CampaignId));
        }

        [Fact]
        public void StartUpCleaningRemovesOnlyTheFilesOfDeletedListsAndCampaigns()
        {
            string Seg(int id) => Path.Combine(AppHost.DataDir, "segments", id + "_SEGMENT");
            string Camp(string name) => Path.Combine(AppHost.DataDir, "campaigns", name);
            int stay, gone, stayList, goneList, freshList;
            using (var app = new AppHost().Licensed())
            {
                // The deleted list and campaign carry the highest ids, which LiteDB 5 would give again.
                var ids = RunCampaigns(app, "Stay", "Gone");
                stay = ids[0]; gone = ids[1];
                var camps = app.Get<DbWrapperCampaigns>("_campaignsDb");
                stayList = camps.GetCampaign(stay).ListId;
                goneList = camps.GetCampaign(gone).ListId;
                app.Click("LOG_Btn_LoadCampaings");
                // Only row 1, the "Gone" campaign, is left selected for the delete.
                app.Ui(() => { var rows = app.Get<RadGridView>("LOG_radGridView_CampaingsList").Rows; rows[0].IsSelected = false; rows[1].IsSelected = true; });
                app.Click("LOG_Btn_DeleteCampaign");
                // Picks the list whose Tag is the deleted campaign's list id.
                app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").SelectedIndex = app.Get<RadDropDownList>("LM_Combo_Lists").Items.ToList().FindIndex(i => (int)i.Tag == goneList));
                app.WaitWorkers(); // choosing a list loads it
                app.Click("LM_Btn_DeleteList");

                // A list and a campaign made after the deletes, in the same run, get ids of their own.
                var lists = app.Get<DbWrapperEmails>("_listsDb");
                freshList = lists.AddEmailList("Fresh");
                lists.AddContact("new@example.com", "N", "N", "", freshList);
                Assert.NotEqual(goneList, freshList);
                Assert.NotEqual(gone, camps.AddCampaign("Fresh", freshList, DateTime.Now, 0, false, 0, true, true, 1, 0, 0));
                // The deleted list's and campaign's files are still on disk until the cleaning
                // below runs.
                Assert.True(File.Exists(Seg(goneList)) && File.Exists(Camp(gone + "_0_SENT")));
            }

            // freshData false restarts on the same data folder, and the cleaning methods are
            // called explicitly.
            using (var app = new AppHost(freshData: false).Licensed())
            {
                app.Call("CleanCampaignFiles");
                app.Call("CleanListsFiles");
                foreach (var f in new[] { "", "_0_LOG", "_0_SENT" })
                {
                    Assert.True(File.Exists(Camp(stay + f)));
                    // Neither a deleted campaign's files nor their "-log" companions may remain.
                    Assert.False(File.Exists(Camp(gone + f)) || File.Exists(Camp(gone + f + "-log")));
                }
                Assert.False(File.Exists(Seg(goneList)) || File.Exists(Seg(goneList) + "-log"));
                Assert.True(File.Exists(Seg(stayList)));
                Assert.Single(app.Get<DbWrapperEmails>("_listsDb").GetContactsByEmailList(freshList));
                Assert.Empty(app.Get<DbWrapperEmails>("_listsDb").GetDeletedRecords());
                // Both deleted-record tables are empty after cleaning, and the fresh list made
                // after the delete still has its contact.
                Assert.Empty(app.Get<DbWrapperCampaignLogs>("_campaignsLogDb").GetDeletedRecords());
            }
        }

        /// <summary>The codes written to the error log file, in order.</summary>
        internal static string[] ErrorCodes()
        {
            // The shared connection mode lets this read the file even while the program holds the
            // same database.
            using var db = new LiteDatabase("Filename=" + Path.Combine(AppHost.DataDir, "errorLog_data.db") + ";Connection=shared");
            return db.GetCollection("errorLog").FindAll().Select(d => d["ErrorCode"].AsString).ToArray();
        }

        private static int[] GridIds(AppHost app) =>
            app.Ui(() => app.Get<RadGridView>("LOG_radGridView_CampaingsList").Rows.Select(r => (int)r.Cells[0].Value).ToArray());

        private static void Raise(Control control, string method) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Per name: a list of two contacts, an SMTP service stored as AddServerFrm stores it and a
        /// template, then a simulation campaign made in the builder; all run from the campaigns
        /// page (one thread each) and waited for.
        /// </summary>
        private static int[] RunCampaigns(AppHost app, params string[] names)
        {
            var smtp = app.Get<DbWrapperSmtp>("_smtpDb");
            var serviceId = smtp.AddDeliveryServer("Local", DeliveryServiceType.Smtp, "Me", "me@example.com", "me@example.com", 0);
            // Uses the port from SES_SMTP_PORT, or 2525 when it is unset, with no TLS.
            smtp.AddServer("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("SES_SMTP_PORT") ?? "2525"), "tester", "secret", SecureSocketOptions.None, true, 10, serviceId);
            var templates = app.Get<DbWrapperTemplates>("_templateDb");
            templates.AddCategory("General");
            // Takes the last category, which is the one just added.
            var category = templates.GetAllCategories().Last().Id;
            templates.AddTemplate("Hello", "Hello {FirstName}", "<p>Hello</p>", "<html><body><p>Hello</p></body></html>", category);
            var lists = app.Get<DbWrapperEmails>("_listsDb");
            foreach (var name in names)
            {
                var listId = lists.AddEmailList(name + " list");
                // Every list holds c0 and c1, so the same addresses appear in each campaign.
                for (var i = 0; i < 2; i++) lists.AddContact("c" + i + "@example.com", "F" + i, "L", "", listId);
            }
            // The data went straight to the database, so each builder and list page reloads to see
            // it.
            app.Call("LoadSmtpServers");
            app.Call("LoadEmailCategories");
            app.Call("CB_LoadEmailTemplates");
            app.Call("LoadListsInCampaignBuilder");
            app.Call("LoadListsInListManager");

            var camps = app.Get<DbWrapperCampaigns>("_campaignsDb");
            foreach (var name in names)
            {
                app.Ui(() =>
                {
                    var drop = app.Get<RadDropDownList>("CB_DropList_EmailLists");
                    drop.SelectedIndex = drop.Items.ToList().FindIndex(i => i.Text == name + " list");
                    app.Get<TextBox>("CB_TxtBx_CampaignName").Text = name;
                    app.Get<RadListView>("CB_List_SmtpServices").Items.Single(i => (int)i.Tag == serviceId).CheckState = ToggleState.On;
                    app.Get<RadListView>("CB_listview_Templates").Items.First().CheckState = ToggleState.On;
                    app.Get<RadCheckBox>("CB_CheckBox_SimulationMode").Checked = true;
                    // A pause of 0 keeps the simulated runs short.
                    app.Get<NumericUpDown>("CB_Numeric_TimePause").Value = 0;
                });
                app.Click("CB_Btn_CreateCampaign");
            }

            // Campaign names must be unique, because Single throws on a repeated name.
            var ids = names.Select(n => camps.GetCampaignByName(n).Single().Id).ToArray();
            foreach (var id in ids)
            {
                app.Ui(() =>
                {
                    var list = app.Get<RadListView>("CP_List_Campaings");
                    // The campaigns list shows each campaign by its id text.
                    list.SelectedItem = list.Items.Single(i => i.Text == id.ToString());
                });
                app.Click("CS_Btn_RunCampaign");
            }
            // Waits up to 90 seconds for every run to end, then expects status 3 on each campaign.
            AppHost.WaitFor(() => app.Form.NumberOfRunningCampaigns == 0, 90000);
            Assert.All(ids, id => Assert.Equal(3, camps.GetCampaign(id).Status));
            return ids;
        }
    }
}
