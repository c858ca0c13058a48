/*
 * Drives the window's campaign features end to end. Each test starts a licensed window over fresh
 * data with Start, stores delivery services with AddService, then sets controls and clicks buttons
 * on the builder, campaigns and tracking pages through AppHost on the UI thread. Results are read
 * back from three places: the database wrappers the window holds, the status column of the
 * campaigns list, and the .eml files the local SMTP server writes to MailDir. Start empties
 * MailDir first, so every mail count refers only to the current test's sends. AppHost.WaitFor is
 * needed because delivery and send threads can finish after a click returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MailKit.Security;
using MimeKit;
using SuperEmailSender.classes;
using SuperEmailSender.DB;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gauges;
using Xunit;
using static SuperEmailSender.DB.DbWrapperCampaigns;

namespace Tests
{
    /// <summary>
    /// The campaign builder (test email, create), the campaigns page (run, stop, restart) and
    /// tracking, through the window's own buttons, against the stand-ins .ci/run starts:
    /// stubs/smtp_server.py (127.0.0.1:2525, or SES_SMTP_PORT, user tester / secret, messages in
    /// SMTP_STANDIN_DIR; a second one as smtp.gmail.com:587), stubs/postal_server.py
    /// (127.0.0.1:5080, key postal-key) and stubs/web_server.py (tracking, unsubscribe service and
    /// SendGrid, key SG.test-key, on the names stubs/setup_hosts.sh maps).
    /// </summary>
    [Collection("ui")]
    public class CampaignTests
    {
        /// <summary>
        /// Falls back to /tmp/ses-mail when the variable is unset; Start, Mail and the SMTP server
        /// must all use this same folder for the counts to line up.
        /// </summary>
        private static readonly string MailDir = Environment.GetEnvironmentVariable("SMTP_STANDIN_DIR") ?? "/tmp/ses-mail";
        /// <summary>
        /// A non-numeric SES_SMTP_PORT makes int.Parse throw inside the static initializer, which
        /// fails every test in the class, not just the SMTP ones.
        /// </summary>
        private static readonly int SmtpPort = int.Parse(Environment.GetEnvironmentVariable("SES_SMTP_PORT") ?? "2525");

        /// <summary>The messages the SMTP stand-in holds, in the order it received them.</summary>
        private static List<MimeMessage> Mail() => Directory.GetFiles(MailDir, "*.eml")
            .OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f).Split('-').Last()))
            .Select(f => MimeMessage.Load(f)).ToList();

        /// <summary>
        /// The licensed window on empty data with one template and a list of ready + 2 contacts,
        /// the last two blocked and unsubscribed, loaded by the window's own loaders.
        /// </summary>
        private static AppHost Start(out int listId, int ready = 2, int limit = -1)
        {
            // CreateDirectory does nothing when the folder already exists; it is needed on a first
            // run so the GetFiles call next does not throw.
            Directory.CreateDirectory(MailDir);
            // Deletes messages left by earlier tests, so that checks such as Mail().Count == 3 and
            // Mail().Skip(3) count only this test's deliveries.
            foreach (var f in Directory.GetFiles(MailDir, "*.eml")) File.Delete(f);
            // Most tests keep the default limit of -1; the licence test passes 1, which caps
            // services, concurrent runs, contacts per list and lists.
            var app = new AppHost().Licensed(limit);
            var templates = app.Get<DbWrapperTemplates>("_templateDb");
            templates.AddCategory("News");
            // The body uses every placeholder the delivery test expects to see replaced; the
            // category id comes from First() because News is the only category in fresh data.
            templates.AddTemplate("Welcome", "Hi [first_name]", "<p>Dear [first_name] [last_name] ([email], [website]) [unsubscribe_tag]</p>",
                "", templates.GetAllCategories().First().Id);
            var lists = app.Get<DbWrapperEmails>("_listsDb");
            listId = lists.AddEmailList("Customers");
            // With ready = 2, contacts c0 to c3 are stored as Ann0/Lee0/site0.example and so on;
            // tests later read the digit back from the address to rebuild the expected names.
            for (var i = 0; i < ready + 2; i++) lists.AddContact($"c{i}@example.com", "Ann" + i, "Lee" + i, $"site{i}.example", listId);
            var contacts = lists.GetContactsByEmailList(listId).ToList();
            // Indexing by ready relies on GetContactsByEmailList returning contacts in insertion
            // order; with ready = 2, c2 is blocked and c3 unsubscribed, so only c0 and c1 are
            // ready.
            lists.BlockEmailRecord(contacts[ready].Id, listId);
            lists.UnSubscribeEmailRecord(contacts[ready + 1].Id, listId);
            // The window loaded these controls when its data was still empty, so they are filled
            // again from what was just written.
            app.Call("LoadEmailCategories");
            app.Call("CB_LoadEmailTemplates");
            app.Call("LoadListsInCampaignBuilder");
            return app;
        }

        /// <summary>Stores a service as its add form does (account, then its settings) and reloads the lists.</summary>
        private static int AddService(AppHost app, DeliveryServiceType type, string name = "shop")
        {
            var db = app.Get<DbWrapperSmtp>("_smtpDb");
            var id = db.AddDeliveryServer(name, type, "Shop", name + "@example.com", "help@example.com", 0);
            // Points the SMTP settings at the local server on SmtpPort, with user tester, password
            // secret and no TLS.
            if (type == DeliveryServiceType.Smtp) db.AddServer("127.0.0.1", SmtpPort, "tester", "secret", SecureSocketOptions.None, true, 30, id);
            // The Postal, SES, SendGrid and Gmail settings use the keys and addresses the local
            // servers accept; only the branch matching type runs.
            if (type == DeliveryServiceType.Postal) db.AddPostalService("postal-key", "http://127.0.0.1:5080", id);
            if (type == DeliveryServiceType.AmazonSes) db.AddSesService("tester", "secret", 0, id);
            if (type == DeliveryServiceType.SendGrid) db.AddSendGridService("SG.test-key", id);
            if (type == DeliveryServiceType.Gmail) db.AddGsuiteService("secret", "client-id", id, "");
            // Reloading adds the new service to CB_List_SmtpServices as an item whose Tag holds
            // this id, which is the value Check matches against.
            app.Call("LoadSmtpServers");
            return id;
        }

        private static DbWrapperCampaigns Campaigns(AppHost app) => app.Get<DbWrapperCampaigns>("_campaignsDb");
        /// <summary>
        /// Counts the log's sent records for one send thread of a campaign; a single-service run
        /// uses thread 0, and a rotation uses one thread per chunk.
        /// </summary>
        private static int Sent(AppHost app, int id, int thread) => app.Get<DbWrapperCampaignLogs>("_campaignsLogDb").GetCampaignSentRecords(id, thread).Count();

        /// <summary>Checks exactly these services, and the template when asked.</summary>
        private static void Check(AppHost app, bool template, params int[] services) => app.Ui(() =>
        {
            // Every item is set explicitly, on or off, so ticks left by an earlier Check or Create
            // never carry over into the next call.
            foreach (var i in app.Get<RadListView>("CB_List_SmtpServices").Items)
                i.CheckState = services.Contains((int)i.Tag) ? ToggleState.On : ToggleState.Off;
            // Templates are all checked or all unchecked; with two templates stored, the run picks
            // between them.
            foreach (var i in app.Get<RadListView>("CB_listview_Templates").Items)
                i.CheckState = template ? ToggleState.On : ToggleState.Off;
        });

        private static void AddHeader(AppHost app, string name, string value)
        {
            // Both text boxes are filled before the click, so the builder's own header validation
            // runs; an empty value makes it show a dialog instead of adding the header.
            app.Ui(() => { app.Get<TextBox>("CB_TxtBx_HeaderName").Text = name; app.Get<TextBox>("CB_TxtBx_HeaderValue").Text = value; });
            app.Click("CB_Btn_AddHeader");
        }

        /// <summary>
        /// Checks exactly these services and the template, fills the builder and clicks Create
        /// Campaign; returns the id stored under the name, or 0.
        /// </summary>
        private static int Create(AppHost app, string name, bool simulation, int pause, params int[] services)
        {
            // Calling with no services unchecks them all, which is how the refusal test reaches
            // the no-service dialog.
            Check(app, true, services);
            app.Ui(() =>
            {
                app.Get<TextBox>("CB_TxtBx_CampaignName").Text = name;
                app.Get<RadCheckBox>("CB_CheckBox_SimulationMode").Checked = simulation;
                app.Get<NumericUpDown>("CB_Numeric_TimePause").Value = pause;
            });
            app.Click("CB_Btn_CreateCampaign");
            // Returns 0 when the create was refused, because SingleOrDefault on an empty sequence
            // gives the default; two stored campaigns with exactly the same name would make it
            // throw instead.
            return Campaigns(app).GetCampaignByName(name).Select(c => c.Id).SingleOrDefault();
        }

        /// <summary>The campaign's row on the campaigns page, selected as a click on it does.</summary>
        private static ListViewDataItem Select(AppHost app, int id) => app.Ui(() =>
        {
            var list = app.Get<RadListView>("CP_List_Campaings");
            // Assigning SelectedItem triggers the list's selection handling, which sets the page's
            // buttons; the assignment's value is the row. Rows are matched by their id text, and
            // First throws if the row has not been loaded.
            return list.SelectedItem = list.Items.First(i => i.Text == id.ToString());
        });

        /// <summary>
        /// SubItems[1] is the status column, whose texts in these tests are waiting, running,
        /// paused, stopped and finished.
        /// </summary>
        private static string Status(AppHost app, int id) => app.Ui(() => app.Get<RadListView>("CP_List_Campaings").Items.First(i => i.Text == id.ToString()).SubItems[1].ToString());

        /// <summary>Clicks Run on the campaign's row and waits until its send thread has ended.</summary>
        private static Campaign Run(AppHost app, int id)
        {
            Select(app, id);
            app.Click("CS_Btn_RunCampaign");
            // NumberOfRunningCampaigns drops to 0 once the send thread ends; the 60-second
            // allowance covers runs with pauses between messages.
            AppHost.WaitFor(() => app.Form.NumberOfRunningCampaigns == 0, 60000);
            return Campaigns(app).GetCampaign(id);
        }

        /// <summary>Checks the services, clicks the test email's Send and returns the log box's lines.</summary>
        private static string[] SendTest(AppHost app, params int[] services)
        {
            Check(app, true, services);
            app.Ui(() => app.Get<TextBox>("CB_TxtBx_TestEmail").Text = "to@example.com");
            app.Click("CB_Btn_TestEmail");
            // Tests check only the last log line, because earlier sends in the same test leave
            // their lines in the box.
            return app.Ui(() => app.Get<ListView>("CB_ListBox_TestEmailLog").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        /// <summary>
        /// Sends one test message through each of SMTP, Postal and SES, one service checked at a
        /// time, and checks delivery, the custom header and the per-service total.
        /// </summary>
        [Fact]
        public void TestEmailArrivesThroughSmtpPostalAndSesWithTheCustomHeader()
        {
            using var app = Start(out _);
            var services = new[] { AddService(app, DeliveryServiceType.Smtp), AddService(app, DeliveryServiceType.Postal), AddService(app, DeliveryServiceType.AmazonSes) };
            AddHeader(app, "X-Campaign-Tag", "spring-42");
            foreach (var service in services)
            {
                Assert.Equal("Email : to@example.com | Sent", SendTest(app, service).Last());
                Assert.Equal("Test Message Sent", app.LastDialog);
            }
            // Delivery can complete after the click returns, so the test waits for all three
            // messages. Mail orders files by the number in their names, so mail[0] came through
            // SMTP, mail[1] through Postal and mail[2] through SES.
            AppHost.WaitFor(() => Mail().Count == 3);
            var mail = Mail();
            Assert.All(mail, m => Assert.Equal("to@example.com", m.To.Mailboxes.Single().Address));
            Assert.Equal("spring-42", mail[0].Headers["X-Campaign-Tag"]);
            Assert.Equal("spring-42", mail[1].Headers["X-Campaign-Tag"]);
            // The Message-Id domain is what the Postal server stamps, which tells the Postal
            // message apart from the SMTP one.
            Assert.EndsWith("@postal.stand-in", mail[1].MessageId);
            // A test send counts toward the service's total, so each of the three services ends at
            // exactly 1.
            Assert.All(services, s => Assert.Equal(1, app.Get<DbWrapperSmtp>("_smtpDb").GetDeliveryServiceById(s).TotalSent));
        }

        /// <summary>
        /// SendGrid and Gmail deliver to the same mail folder; the test then shows that a test send
        /// needs exactly one checked service.
        /// </summary>
        [Fact]
        public void TestEmailArrivesThroughSendGridAndGmailAndNeedsExactlyOneService()
        {
            using var app = Start(out _);
            var sendGrid = AddService(app, DeliveryServiceType.SendGrid, "grid");
            var gmail = AddService(app, DeliveryServiceType.Gmail, "gmail");
            AddHeader(app, "X-Campaign-Tag", "spring-42");
            foreach (var service in new[] { sendGrid, gmail })
            {
                Assert.Equal("Email : to@example.com | Sent", SendTest(app, service).Last());
                Assert.Equal("Test Message Sent", app.LastDialog);
            }
            AppHost.WaitFor(() => Mail().Count == 2);
            Assert.All(Mail(), m => Assert.Equal(("to@example.com", "spring-42"), (m.To.Mailboxes.Single().Address, m.Headers["X-Campaign-Tag"])));
            // The two From addresses are sorted before comparing, since the order of the files
            // does not matter here.
            Assert.Equal(new[] { "gmail@example.com", "grid@example.com" }, Mail().Select(m => m.From.Mailboxes.Single().Address).OrderBy(a => a));
            // With no service checked, the send is refused with a dialog; the log lines it returns
            // are not checked.
            SendTest(app);
            Assert.Equal("Please Select a Delivery Service to Test", app.LastDialog);
            SendTest(app, sendGrid, gmail);
            Assert.Equal("Please Select One Delivery Service to Test", app.LastDialog);
        }

        /// <summary>
        /// Creating a campaign stores its settings, links and headers, counts only the ready
        /// contacts and then clears the builder.
        /// </summary>
        [Fact]
        public void CreateStoresAWaitingCampaignOverTheReadyContactsWithItsLinks()
        {
            using var app = Start(out var list);
            var smtp = AddService(app, DeliveryServiceType.Smtp);
            AddHeader(app, "X-Campaign-Tag", "spring-42");
            app.Ui(() =>
            {
                // Turning on random timing makes the stored campaign take its pause from the range
                // 2 to 5, not from the fixed pause field.
                app.Get<RadCheckBox>("CB_CheckBox_RandomTime").Checked = true;
                var range = app.Get<RadRangeSelector>("CB_RangeSelector_RandomPause");
                range.EndRange = 5;
                range.StartRange = 2;
            });
            var id = Create(app, "Spring", true, 0, smtp);
            Assert.Equal("Campaign Created, you can run it from the Campaigns page", app.LastDialog);
            var c = Campaigns(app).GetCampaign(id);
            // Recipients is 2 because c2 is blocked and c3 unsubscribed; status 0 shows as
            // waiting, and one service leaves rotation off.
            Assert.Equal((list, 0, 2, true, false), (c.ListId, c.Status, c.Recipients, c.SimulationMode, c.SmtpRotation));
            // TimePause is stored as -1 although Create passed 0, because the random range is in
            // use.
            Assert.Equal((-1, 2, 5), (c.TimePause, c.RandomPauseStart, c.RandomPauseEnd));
            Assert.Equal(new[] { smtp }, Campaigns(app).GetCampaignDeliveryServices(id).Select(s => s.Id));
            Assert.Single(Campaigns(app).GetCampaignTemplates(id));
            Assert.Equal("X-Campaign-Tag=spring-42", string.Join(",", Campaigns(app).GetCampaignHeaders(id).Select(h => h.Name + "=" + h.Value)));
            Assert.Equal("waiting", Status(app, id));
            // The builder is cleared for the next campaign.
            Assert.Equal(0, app.Ui(() => app.Get<ListView>("CB_ListBox_Headers").Items.Count + app.Get<RadListView>("CB_List_SmtpServices").CheckedItems.Count));
        }

        /// <summary>
        /// Checks each refusal dialog of Create and of the header buttons, and that only the two
        /// valid campaigns get stored.
        /// </summary>
        [Fact]
        public void CreateRefusesAUsedOrEmptyNameNoServiceNoTemplateAndHeadersNeedNameAndValue()
        {
            using var app = Start(out _);
            var smtp = AddService(app, DeliveryServiceType.Smtp);
            Create(app, "Spring", true, 0, smtp);
            // An empty name is refused before anything is stored, so Create returns 0.
            Assert.Equal(0, Create(app, "", true, 0, smtp));
            Assert.Equal("Please Enter a Valid Unique Campaign Name", app.LastDialog);
            Create(app, "Spring", true, 0, smtp);
            Assert.Equal("Please Enter a Valid Unique Campaign Name", app.LastDialog);
            Create(app, "spring", true, 0, smtp); // names compare with their case
            Assert.Equal("Campaign Created, you can run it from the Campaigns page", app.LastDialog);
            // Create with no service ids unchecks every service.
            Assert.Equal(0, Create(app, "Summer", true, 0));
            Assert.Equal("Please Select at Least One Delivery Service", app.LastDialog);
            // The service is checked again but the template left off, so the next refusal is about
            // the template.
            Check(app, false, smtp);
            app.Click("CB_Btn_CreateCampaign");
            Assert.Equal("Please Select at Least One Email Template", app.LastDialog);
            // Only Spring and spring were stored.
            Assert.Equal(2, Campaigns(app).GetAllCampaignsList().Count());

            // A header with an empty value is refused, so the list still holds only the headers
            // added after it.
            AddHeader(app, "X-Empty", "");
            Assert.Equal("Please Enter a Header Name and Value", app.LastDialog);
            AddHeader(app, "X-One", "1");
            AddHeader(app, "X-Two", "2");
            // Selecting the first row and removing it drops X-One, leaving only X-Two.
            app.Ui(() => app.Get<ListView>("CB_ListBox_Headers").Items[0].Selected = true);
            app.Click("CB_Btn_RemoveHeader");
            Assert.Equal("X-Two=2", app.Ui(() => string.Join(",", app.Get<ListView>("CB_ListBox_Headers").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text))));
        }

        /// <summary>
        /// A simulation run counts its sends and finishes, but delivers nothing.
        /// </summary>
        [Fact]
        public void RunInSimulationFinishesAt100PercentWithTwoSentRecordsAndNothingDelivered()
        {
            using var app = Start(out _);
            var smtp = AddService(app, DeliveryServiceType.Smtp);
            var id = Create(app, "Dry run", true, 0, smtp);
            var c = Run(app, id);
            // Status 3 is finished: 100 percent and 2 counted sends, one for each ready contact.
            Assert.Equal((3, 100, 2), (c.Status, c.PercentageFinish, c.SentEmails));
            // With a single service every record is on thread 0.
            Assert.Equal(2, Sent(app, id, 0));
            Assert.Equal("finished", Status(app, id));
            Assert.Empty(Mail());
            // The service's total stays 0 because no message actually left.
            Assert.Equal(0, app.Get<DbWrapperSmtp>("_smtpDb").GetDeliveryServiceById(smtp).TotalSent);
        }

        /// <summary>
        /// Two real runs, one through SMTP and one through Postal, each deliver the template filled
        /// in per contact, along with the header.
        /// </summary>
        [Fact]
        public void RunDeliversPersonalisedMessagesWithTheHeaderThroughSmtpAndPostal()
        {
            using var app = Start(out _);
            var ids = new List<int>();
            foreach (var type in new[] { DeliveryServiceType.Smtp, DeliveryServiceType.Postal })
            {
                // The header is added again before each Create, because creating a campaign
                // empties the builder's header list.
                AddHeader(app, "X-Campaign-Tag", "spring-42");
                ids.Add(Create(app, type.ToString(), false, 0, AddService(app, type, type.ToString())));
            }
            Assert.All(ids, id => Assert.Equal((3, 2), (Run(app, id).Status, Campaigns(app).GetCampaign(id).SentEmails)));
            // Four messages arrive: two contacts for each of the two campaigns.
            AppHost.WaitFor(() => Mail().Count == 4);
            var mail = Mail();
            Assert.Equal(2, mail.Count(m => m.MessageId?.EndsWith("@postal.stand-in") == true));
            foreach (var m in mail)
            {
                var to = m.To.Mailboxes.Single().Address;
                var i = to[1];
                Assert.Contains(to, new[] { "c0@example.com", "c1@example.com" });
                Assert.Equal("Hi Ann" + i, m.Subject);
                // The text after the closing bracket starts with http because [unsubscribe_tag] is
                // replaced by a link.
                Assert.Contains($"Dear Ann{i} Lee{i} ({to}, site{i}.example) http", m.HtmlBody);
                Assert.Contains($"Dear Ann{i} Lee{i} ({to}, site{i}.example) http", m.TextBody);
                Assert.Contains("/segment/UnsubscribeContact?Id=", m.HtmlBody);
                // No '[' should remain anywhere in either body, which shows every placeholder was
                // replaced.
                Assert.DoesNotContain("[", m.HtmlBody + m.TextBody);
                Assert.Equal("spring-42", m.Headers["X-Campaign-Tag"]);
            }
        }

        /// <summary>
        /// Opens and unsubscribes made from the delivered messages (two templates, picked at
        /// random) show on the tracking page, where a campaign with nothing sent yet shows 0; after
        /// a restart (settings read again) the sync, in a day-first culture, marks the
        /// unsubscriber, whom the rerun leaves out.
        /// </summary>
        [Fact]
        public void TrackedOpensAndUnsubscribesShowAndSyncedUnsubscribersAreLeftOutOfTheRerun()
        {
            int id;
            // Three ready contacts: c0 to c2 are ready, c3 is blocked and c4 unsubscribed.
            using (var app = Start(out _, 3))
            {
                var templates = app.Get<DbWrapperTemplates>("_templateDb");
                var welcome = templates.GetAllTemplates().Single();
                // The second template copies the first's subject and body, so the messages carry
                // the same links whichever template is picked.
                templates.AddTemplate("Again", welcome.Subject, welcome.HtmlBody, "", welcome.ParentId);
                app.Call("CB_LoadEmailTemplates");
                // Open tracking is switched on before Create so that the messages carry the
                // EmailOpen link the test fetches.
                app.Ui(() => app.Get<RadCheckBox>("ST_CheckBox_EnableOpenTracking").Checked = true);
                id = Create(app, "Tracked", false, 0, AddService(app, DeliveryServiceType.Smtp));
                // As a run stopped before its first message leaves it: recipients counted, none sent.
                Campaigns(app).UpdateCampaignRecipientsCount(3, id);
                Campaigns(app).UpdateCampaignStatus(4, id);
                // Loading the tracking page while this campaign has nothing sent must add no error
                // codes to the log.
                app.Click("TR_Btn_LoadCampaigns");
                app.Click("TR_BtnRefresh");
                Assert.Empty(LogsTests.ErrorCodes());
                // Set back to waiting so that Run accepts it.
                Campaigns(app).UpdateCampaignStatus(0, id);
                Assert.Equal(3, Run(app, id).SentEmails);
                AppHost.WaitFor(() => Mail().Count == 3);
                // Link takes the first URL in that recipient's HTML body that contains the given
                // path, and stops at a quote, whitespace or '<'.
                string Link(string to, string path) => Regex.Match(Mail().Single(m => m.To.Mailboxes.Single().Address == to).HtmlBody, "http[^\"\\s<]*" + path + "[^\"\\s<]*").Value;
                using var client = new WebClient();
                // c0 opens its message and c1 unsubscribes, so one of the three sent messages
                // counts toward each rate.
                client.DownloadData(Link("c0@example.com", "/api/Track/EmailOpen"));
                client.DownloadData(Link("c1@example.com", "/segment/UnsubscribeContact"));
                app.Click("TR_Btn_LoadCampaigns");
                app.Click("TR_BtnRefresh");
                // One out of three, about 33.3 percent, shows as 33 on both gauges.
                Assert.Equal((33f, 33f), app.Ui(() => (app.Get<RadRadialGauge>("TR_GaugeOpenRate").Value, app.Get<RadRadialGauge>("TR_GaugeUnSubs").Value)));
            }
            // Reload discards the settings held in memory and reads the stored ones again, so the
            // next window starts as it would after a restart.
            SuperEmailSender.Properties.Settings.Default.Reload();
            // freshData: false keeps the database and the campaign that the first window wrote.
            using (var app = new AppHost(freshData: false).Licensed())
            {
                // The unsubscribe sync runs under a day-first culture; the finally block clears
                // it, so later tests run in the default culture again.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                try { app.Click("ST_BtnHandleUnsubs"); }
                finally { CultureInfo.DefaultThreadCurrentCulture = null; }
                Assert.Empty(LogsTests.ErrorCodes());
                // Refreshing loads the campaign's row into this new window before Select looks for
                // it.
                app.Click("CP_Btn_Refresh");
                Select(app, id);
                app.Click("CP_Btn_RestartCampaign");
                // The rerun sends 2: c0 and c2, because the sync marked c1 as unsubscribed.
                Assert.Equal(2, Run(app, id).SentEmails);
                AppHost.WaitFor(() => Mail().Count == 5);
                // Skip(3) drops the first run's three messages.
                Assert.Equal(new[] { "c0@example.com", "c2@example.com" }, Mail().Skip(3).Select(m => m.To.Mailboxes.Single().Address).OrderBy(a => a));
            }
        }

        /// <summary>
        /// First checks the private chunking helper directly, then runs two rotation campaigns and
        /// counts the sends per thread and per service.
        /// </summary>
        [Fact]
        public void RotationCutsTheReadyContactsIntoChunksAndTheLastServiceTakesTheSurplusChunk()
        {
            // SplitIntoChunks is private and static, so it is reached through reflection and
            // invoked with a null target.
            var split = typeof(SendCampaignThread).GetMethod("SplitIntoChunks", BindingFlags.NonPublic | BindingFlags.Static);
            // The records are empty EmailRecords, because only the chunk sizes are compared.
            string Sizes(int count, int size) => string.Join(",", ((List<List<EmailRecord>>)split.Invoke(null,
                new object[] { Enumerable.Range(0, count).Select(_ => new EmailRecord()).ToList(), size })).Select(c => c.Count));
            // Ten records in chunks of 3 give three full chunks and a remainder of 1.
            Assert.Equal("3,3,3,1", Sizes(10, 3));
            // A size of 0 still gives chunks of one record each.
            Assert.Equal("1,1", Sizes(2, 0)); // fewer contacts than services
            Assert.Equal("", Sizes(0, 2));

            // Five ready contacts this time, c0 to c4.
            using var app = Start(out _, 5);
            int a = AddService(app, DeliveryServiceType.Smtp, "a"), b = AddService(app, DeliveryServiceType.Smtp, "b");
            var id = Create(app, "Rotation", false, 0, a, b);
            var c = Run(app, id);
            // ThreadCount is 3 because each chunk runs on its own thread.
            Assert.Equal((3, true, 3), (c.Status, c.SmtpRotation, c.ThreadCount));
            // 5 contacts over 2 services: chunks of 2, 2 and 1; service b sends the last two.
            Assert.Equal("2,2,1", string.Join(",", Enumerable.Range(0, 3).Select(t => Sent(app, id, t))));
            AppHost.WaitFor(() => Mail().Count == 5);
            // Service a sends its chunk of 2 and b sends the other 3.
            Assert.Equal("a@example.com:2,b@example.com:3", string.Join(",", Mail().GroupBy(m => m.From.Mailboxes.Single().Address).OrderBy(g => g.Key).Select(g => g.Key + ":" + g.Count())));

            // 5 contacts over 3 services: five chunks of 1, the services taken in turn, the last chunk on c.
            id = Create(app, "Rotation3", false, 0, a, b, AddService(app, DeliveryServiceType.Smtp, "c"));
            c = Run(app, id);
            Assert.Equal((3, 5, 5), (c.Status, c.ThreadCount, c.SentEmails));
            AppHost.WaitFor(() => Mail().Count == 10);
            // Chunks 0 to 4 go to a, b, c, a, c, so a sends 2, b sends 1 and c sends 2; Skip(5)
            // leaves out the first campaign's messages.
            Assert.Equal("a@example.com:2,b@example.com:1,c@example.com:2", string.Join(",", Mail().Skip(5).GroupBy(m => m.From.Mailboxes.Single().Address).OrderBy(g => g.Key).Select(g => g.Key + ":" + g.Count())));
        }

        /// <summary>
        /// With a licence limit of 1, a second service, a second concurrent run, a second contact
        /// on import and a third list are each refused.
        /// </summary>
        [Fact]
        public void LicenceOfLimitOneRefusesASecondServiceASecondRunAnImportPastItAndAnUndeliveredList()
        {
            using var app = Start(out var list, limit: 1);
            int a = AddService(app, DeliveryServiceType.Smtp, "a"), b = AddService(app, DeliveryServiceType.Smtp, "b");
            // Checking two services shows the limit dialog and leaves only one of them checked.
            Check(app, true, a, b);
            Assert.StartsWith("You can select 1 Delivery Service Only", app.LastDialog);
            Assert.Equal(1, app.Ui(() => app.Get<RadListView>("CB_List_SmtpServices").CheckedItems.Count));

            // A 3-second pause keeps the first campaign running while Run is clicked for the
            // second.
            var first = Create(app, "Slow", true, 3, a);
            // The second campaign is written straight to the database, and LoadCampaigns adds its
            // row so it can be selected.
            var second = Campaigns(app).AddCampaign("Other", list, DateTime.Now, 0, false, 0, true, true, 2, 0, 0);
            app.Call("LoadCampaigns", false);
            foreach (var id in new[] { first, second })
            {
                Select(app, id);
                app.Click("CS_Btn_RunCampaign");
            }
            Assert.StartsWith("You can run a maximum of 1 campaigns at the same time", app.LastDialog);
            Assert.Equal("waiting", Status(app, second));
            // The test waits for the first run to end so its thread does not overlap the import
            // steps below.
            AppHost.WaitFor(() => app.Form.NumberOfRunningCampaigns == 0, 60000);

            var lists = app.Get<DbWrapperEmails>("_listsDb");
            var empty = lists.AddEmailList("Empty");
            app.Call("LoadListsInListManager");
            app.WaitWorkers();
            // Index 1 is the Empty list, the second one stored; the workers are awaited both
            // before and after because the lists and contacts load in the background.
            app.Ui(() => app.Get<RadDropDownList>("LM_Combo_Lists").SelectedIndex = 1);
            app.WaitWorkers();
            // The import ends with the limit message, and the list keeps a single contact.
            Assert.EndsWith("0\nYou can add a maximum of 1 Emails per list in this version, Contact Support for more Info.", FormsTests.Import(app));
            Assert.Single(lists.GetContactsByEmailList(empty));

            var click = FormsTests.CreateUndelivered(app, "Undelivered");
            Assert.Equal("You can add a maximum of 1 Lists in this version, Contact Support for more Info.", app.LastDialog);
            // The undelivered-list form is closed so that the click started above can finish.
            app.Ui(() => Application.OpenForms.OfType<SuperEmailSender.CreateListUndeliveredFrm>().Single().Close());
            Assert.True(click.Wait(60000));
            // Customers and Empty are still the only two lists.
            Assert.Equal(2, lists.GetEmailLists().Count());
        }

        /// <summary>
        /// Stopping during the pause between messages leaves the campaign stopped after exactly one
        /// send.
        /// </summary>
        [Fact]
        public void StopDuringAPauseEndsTheCampaignStopped()
        {
            using var app = Start(out _);
            // The 4-second pause after the first message gives the Stop clicks time to land before
            // the second send.
            var id = Create(app, "Slow", false, 4, AddService(app, DeliveryServiceType.Smtp));
            Select(app, id);
            app.Click("CS_Btn_RunCampaign");
            Assert.Equal("running", Status(app, id));
            // Its worker waits until the send thread has stopped; a second click meanwhile does nothing.
            app.Ui(() => { app.Get<Button>("CP_Btn_Stop").PerformClick(); app.Get<Button>("CP_Btn_Stop").PerformClick(); });
            // WaitWorkers lets the Stop worker finish before the stored campaign is read.
            app.WaitWorkers();
            var c = Campaigns(app).GetCampaign(id);
            // Status 4 is stopped; one message was sent and the stopping flag is cleared again.
            Assert.Equal((4, 1, false), (c.Status, c.SentEmails, c.StoppingFlag));
            Assert.Equal(1, Sent(app, id, 0));
            Assert.Single(Mail());
            Assert.Equal("stopped", Status(app, id));
            AppHost.WaitFor(() => app.Form.NumberOfRunningCampaigns == 0);
        }

        /// <summary>
        /// Restarting resets a stopped campaign's counters and flags so that it can run again from
        /// the start.
        /// </summary>
        [Fact]
        public void RestartPutsAStoppedCampaignBackToWaitingAndItThenRunsToTheEnd()
        {
            using var app = Start(out _);
            var id = Create(app, "Again", true, 0, AddService(app, DeliveryServiceType.Smtp));
            // As a stop leaves it: stopped, stop flag up, one of two sent.
            var db = Campaigns(app);
            db.UpdateCampaignStatus(4, id);
            db.UpdateCampaignStopFlag(true, id);
            db.UpdateCampaignSentEmails(1, id);
            db.UpdateCampaignProgress(50, id);
            // Refreshing shows the changed status before the row is selected.
            app.Click("CP_Btn_Refresh");
            Select(app, id);
            app.Click("CP_Btn_RestartCampaign");
            var c = db.GetCampaign(id);
            // Restart puts the status back to 0 (waiting) and clears the progress, the sent count
            // and both flags.
            Assert.Equal((0, 0, 0, false, false), (c.Status, c.PercentageFinish, c.SentEmails, c.StopFlag, c.StoppingFlag));
            Assert.Equal("waiting", Status(app, id));
            c = Run(app, id);
            Assert.Equal((3, 100, 2), (c.Status, c.PercentageFinish, c.SentEmails));
        }

        /// <summary>
        /// The five campaign buttons are enabled according to the status, and loading at start-up
        /// turns a running campaign into a paused one.
        /// </summary>
        [Fact]
        public void CampaignButtonsFollowTheStatusAndStartUpPausesACampaignLeftRunning()
        {
            using var app = Start(out _);
            var id = Create(app, "States", true, 0, AddService(app, DeliveryServiceType.Smtp));
            // Writes the status straight to the database, refreshes, selects the row and returns
            // one character per button, 1 for enabled.
            string Buttons(int status)
            {
                Campaigns(app).UpdateCampaignStatus(status, id);
                app.Click("CP_Btn_Refresh");
                Select(app, id);
                return app.Ui(() => string.Concat(new[] { "CS_Btn_RunCampaign", "CP_Btn_Stop", "CP_Btn_RestartCampaign", "CP_Btn_ArchiveCampaign", "CP_Btn_Delete" }
                    .Select(b => app.Get<RadButton>(b).Enabled ? "1" : "0")));
            }
            // Run, Stop, Restart, Archive, Delete
            Assert.Equal("10011", Buttons(0));
            // Status 1 (running) enables only Stop.
            Assert.Equal("01000", Buttons(1));
            // Status 2 (paused) enables Stop and Restart.
            Assert.Equal("01100", Buttons(2));
            // Statuses 3 (finished) and 4 (stopped) both enable Restart and Archive.
            Assert.Equal("00110", Buttons(3));
            Assert.Equal("00110", Buttons(4));
            // A campaign still marked running at start-up has no send thread: it becomes paused.
            Campaigns(app).UpdateCampaignStatus(1, id);
            // Passing true loads the campaigns as start-up does.
            app.Call("LoadCampaigns", true);
            Assert.Equal(("paused", 2), (Status(app, id), Campaigns(app).GetCampaign(id).Status));
        }
    }
}
