/*
 * Drives the delivery-services page of a running app through its buttons and answers each modal
 * dialog a click opens. It then checks both the list view and the rows the handlers wrote through
 * DbWrapperSmtp. Win.Dialogs starts a UI-thread timer before the click, so forms that open while
 * the click's handler waits in ShowDialog still get their scripted actions. Win.Get, Fill and
 * Press reach a form's private fields by reflection to read and drive its controls. Tests that
 * seed data write to the database first and press refresh so the page reloads what was stored.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SuperEmailSender;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>Delivery services page: add through the chooser, edit, refresh, delete.</summary>
    [Collection("ui")]
    public class ServiceTests
    {
        [Fact]
        public void AddSmtpAndGmailThroughTheChooserAndOnlyOneGmail()
        {
            using var app = new AppHost().Licensed();
            bool? gmailOffered = null;
            // The chooser opens first and its SMTP button opens the server form; the answer
            // returns null for any other form, so those forms are left alone.
            Win.Dialogs(app, () => app.Click("radButtonAddSMTP"), f =>
                f is SmtpServiceSelectFrm ? () => Win.Press(f, "BtnSMTP")
                : f is AddServerFrm ? () => { Win.Fill(f, Smtp("Office")); Win.Press(f, "radButtonAccept"); } : null);
            // Second pass takes the Gmail branch; the form is filled, then authenticate is pressed
            // before accept, and the token check below depends on that order.
            Win.Dialogs(app, () => app.Click("radButtonAddSMTP"), f =>
                f is SmtpServiceSelectFrm ? () => Win.Press(f, "btnGsuite")
                : f is AddGsuiteFrm ? () => { Win.Fill(f, Gmail("Workspace")); Win.Press(f, "radButtonAuthenticateGoogle"); Win.Press(f, "radButtonAccept"); } : null);
            // A third opening only reads whether the Gmail choice is enabled and closes the
            // chooser, so nothing is added and the list still holds two services.
            Win.Dialogs(app, () => app.Click("radButtonAddSMTP"), f =>
                f is SmtpServiceSelectFrm ? () => { gmailOffered = Win.Get<Button>(f, "btnGsuite").Enabled; f.Close(); } : null);

            // Each row is the item's subitems joined with '|': friendly name, type, from address,
            // from name, reply-to and a trailing 0, matching the values in Smtp and Gmail below.
            Assert.Equal(new[] { "Office|Smtp|news@example.com|News|reply@example.com|0", "Workspace|Gmail|team@example.org|Team|reply@example.org|0" },
                app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items.Select(i => string.Join("|", i.SubItems)).ToArray()));
            Assert.False(gmailOffered);
            using var db = new DbWrapperSmtp();
            Assert.Equal(2, db.GetAllDeliveryServices().Count());
            // Ids 1 and 2 rely on the services being numbered in the order they were added; the
            // port typed as text is read back as the number 2525, and the stored secure option is
            // Auto.
            Assert.Equal((2525, MailKit.Security.SecureSocketOptions.Auto), (db.GetSmtpServerByParentId(1).PortNumber, db.GetSmtpServerByParentId(1).SecureConnection));
            Assert.Equal("client-1", db.GetGsuiteServiceByParentId(2).ClientId);
            // A non-empty token shows the authenticate step stored one with the service.
            Assert.False(string.IsNullOrEmpty(db.GetGsuiteServiceByParentId(2).Token));
        }

        [Fact]
        public void RefreshShowsNewServicesAndEditSavesTheChanges()
        {
            using var app = new AppHost().Licensed();
            int id;
            using (var db = new DbWrapperSmtp())
            {
                // AddDeliveryServer returns the new service id, which links the SMTP settings row
                // to it and is used later to read that row back.
                id = db.AddDeliveryServer("Office", DeliveryServiceType.Smtp, "News", "news@example.com", "reply@example.com", 0);
                db.AddServer("127.0.0.1", 2525, "user", "pw", MailKit.Security.SecureSocketOptions.None, true, 30, id);
            }
            // Rows written straight to the database appear only after refresh; a count of one
            // shows the page reloaded.
            app.Click("radButtonRefreshSMTPs");
            Assert.Equal(1, app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items.Count));

            string shown = null;
            // Edit acts on the selected row, so row 0 is selected first, on the UI thread.
            app.Ui(() => app.Get<RadListView>("radListViewSMTPs").SelectedIndex = 0);
            Win.Dialogs(app, () => app.Click("radButtonEditSMTP"), f => f is AddServerFrm ? () =>
            {
                // Read before Fill, so the check below shows the form was loaded from the stored
                // server and port rather than from typed values.
                shown = Win.Get<TextBox>(f, "textBoxServerName").Text + ":" + Win.Get<TextBox>(f, "textBoxPort").Text;
                Win.Fill(f, ("TxtBxFriendlyName", "Office 2"), ("textBoxPort", "2526"));
                Win.Press(f, "radButtonAccept");
            } : null);

            Assert.Equal("127.0.0.1:2525", shown);
            Assert.Contains("SMTP Server Updated", app.LastDialog);
            Assert.Equal("Office 2", app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items[0][0]));
            using var check = new DbWrapperSmtp();
            // Reading by the same id shows the edit changed that service's settings row.
            Assert.Equal(2526, check.GetSmtpServerByParentId(id).PortNumber);
        }

        [Fact]
        public void DeleteRemovesOnlyTheSelectedServiceAndItsSettings()
        {
            using var app = new AppHost().Licensed();
            using (var db = new DbWrapperSmtp())
            {
                // The nested calls make each settings row use the id its AddDeliveryServer call
                // just returned.
                db.AddServer("127.0.0.1", 2525, "user", "pw", MailKit.Security.SecureSocketOptions.None, true, 30,
                    db.AddDeliveryServer("Office", DeliveryServiceType.Smtp, "News", "news@example.com", "reply@example.com", 0));
                db.AddGsuiteService("secret", "client-1", db.AddDeliveryServer("Workspace", DeliveryServiceType.Gmail, "Team", "team@example.org", "reply@example.org", 0), "token");
            }
            app.Click("radButtonRefreshSMTPs");
            // Row 1 is the Gmail service, the second one added.
            app.Ui(() => app.Get<RadListView>("radListViewSMTPs").SelectedIndex = 1);
            app.Click("radButtonDeleteSMTP");

            Assert.Equal(new object[] { "Office" }, app.Ui(() => app.Get<RadListView>("radListViewSMTPs").Items.Select(i => i[0]).ToArray()));
            using var check = new DbWrapperSmtp();
            // No Gmail settings remain, while the SMTP settings of service 1 still hold their
            // port.
            Assert.Empty(check.GetAllGsuiteServices().ToList());
            Assert.Equal(2525, check.GetSmtpServerByParentId(1).PortNumber);
        }

        /// <summary>
        /// Pairs of private field name and text, set in this order by Win.Fill; the port is entered
        /// as text, as a user would type it.
        /// </summary>
        private static (string, string)[] Smtp(string name) => new[]
        {
            ("TxtBxFriendlyName", name), ("textBoxServerName", "127.0.0.1"), ("textBoxPort", "2525"), ("textBoxUser", "user"),
            ("textBoxPass", "pw"), ("textBoxFromEmail", "news@example.com"), ("textBoxFromName", "News"), ("textBoxReplyTo", "reply@example.com")
        };

        private static (string, string)[] Gmail(string name) => new[]
        {
            ("TxtBxFriendlyName", name), ("textBoxClientID", "client-1"), ("TxtBxSecret", "secret-1"),
            ("textBoxFromEmail", "team@example.org"), ("textBoxFromName", "Team"), ("textBoxReplyTo", "reply@example.org")
        };
    }

    /// <summary>Answers the forms a handler opens with ShowDialog (delivery-service forms, file dialogs).</summary>
    internal static class Win
    {
        /// <summary>
        /// GetField with these flags finds public and private instance fields declared on the
        /// form's own class.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs act while answer gives, for each form it knows, what to do in it (on the UI thread).</summary>
        public static void Dialogs(AppHost app, Action act, Func<Form, Action> answer)
        {
            // The timer is created and started on the UI thread because a WinForms timer ticks on
            // that thread's message loop, which keeps running inside ShowDialog, so ticks still
            // fire while act waits on a modal form.
            Timer timer = null;
            app.Ui(() =>
            {
                timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // Each tick scans a snapshot of the open forms.
                    foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The main window, forms already marked and forms answer returns null for
                        // are skipped; the Tag mark keeps a form that is still open on the next
                        // tick from getting its action twice, and it overwrites any Tag the form
                        // had.
                        if (f == app.Form || f.Tag as string == "answered" || !(answer(f) is Action a)) continue;
                        f.Tag = "answered";
                        // BeginInvoke queues the action rather than running it inside the tick
                        // handler, so it runs once the form's message loop picks it up.
                        f.BeginInvoke(a);
                    }
                };
                timer.Start();
            });
            // Disposing in finally stops the timer even when act throws, so a later test's dialogs
            // are not answered by this script.
            try { act(); }
            finally { app.Ui(() => timer.Dispose()); }
        }

        /// <summary>
        /// A misspelt field name makes GetField return null, and the call then fails with a null
        /// reference rather than naming the field.
        /// </summary>
        public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, All).GetValue(o);

        public static void Fill(Form f, params (string field, string text)[] values)
        {
            // Setting Text raises TextChanged, but no key events are raised.
            foreach (var (field, text) in values) Get<Control>(f, field).Text = text;
        }

        /// <summary>
        /// PerformClick raises Click only when the button can be selected, so a disabled button
        /// does nothing.
        /// </summary>
        public static void Press(Form f, string button) => Get<Button>(f, button).PerformClick();
    }
}
