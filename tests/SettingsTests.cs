/*
 * Checks the settings page of a running app: options take effect and reach the settings file as
 * soon as they change, the tracking-domain check accepts only a domain with the expected CNAME,
 * and the help buttons start their addresses. Saved values are read back through
 * Settings.Default.Reload and by a second AppHost that keeps the data, so a check passes only if
 * the value reached storage. The tray and link tests change things outside the app (a
 * window-manager process, PATH, temporary scripts) and undo them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SuperEmailSender.Properties;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>The settings page: options saved at once, help links.</summary>
    [Collection("ui")]
    public class SettingsTests
    {
        /// <summary>
        /// Checkbox names looped over both when setting them and when checking them after the
        /// restart; each one matches a flag asserted in the saved settings.
        /// </summary>
        private static readonly string[] Boxes =
        {
            "ST_CheckBox_LoadContactsAutomatically", "ST_CheckBox_LoadContactsAutomaticallyAfterContactModify",
            "ST_Checkbox_ToTray", "ST_CheckBox_HandleUnSubscribes", "ST_CheckBox_EnableOpenTracking"
        };

        [Fact]
        public void MinimizingHidesTheWindowToTheTrayOnlyWithTheOptionAndTheIconBringsItBack()
        {
            // Only a window manager minimises a mapped window: openbox, on the test's screen.
            using var wm = System.Diagnostics.Process.Start("openbox");
            // Killing the window manager in finally ends it even when an assertion fails, so it
            // does not outlive the test.
            try
            {
                // A fixed wait lets the window manager start before the app window is shown.
                System.Threading.Thread.Sleep(2000);
                using var app = new AppHost().Licensed();
                var icon = app.Get<NotifyIcon>("notifyIconTray");
                // Sets the option and minimises in one UI call, waits for the resize handling,
                // then reports "window visible,icon visible".
                string Minimize(bool toTray)
                {
                    app.Ui(() =>
                    {
                        app.Get<RadCheckBox>("ST_Checkbox_ToTray").Checked = toTray;
                        app.Form.WindowState = FormWindowState.Minimized;
                    });
                    System.Threading.Thread.Sleep(1000);
                    return app.Ui(() => app.Form.Visible + "," + icon.Visible);
                }
                // Without the option the window stays visible and no icon shows; the state is set
                // back to Normal before the second case, so the next minimise is a real change.
                Assert.Equal("True,False", Minimize(false));
                app.Ui(() => app.Form.WindowState = FormWindowState.Normal);
                System.Threading.Thread.Sleep(1000);
                Assert.Equal("False,True", Minimize(true));
                // OnDoubleClick is not public, so reflection raises the icon's DoubleClick
                // handlers as a user's double-click would.
                app.Ui(() => typeof(NotifyIcon).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(icon, new object[] { EventArgs.Empty }));
                System.Threading.Thread.Sleep(1000);
                // The icon brings the window back visible in Normal state and hides itself.
                Assert.Equal("True,False,Normal", app.Ui(() => app.Form.Visible + "," + icon.Visible + "," + app.Form.WindowState));
            }
            finally { wm.Kill(); }
        }

        [Fact]
        public void SliderOptionsAndDefaultTrackingDomainAreSavedAtOnceAndShownAtNextStart()
        {
            // The first run changes values and is disposed before the file is reloaded, so the
            // checks read what it wrote.
            using (var app = new AppHost().Licensed())
            {
                app.Ui(() =>
                {
                    app.Get<RadTrackBar>("ST_TrackBar_PerBatch").Value = 3;
                    foreach (var box in Boxes) app.Get<RadCheckBox>(box).Checked = true;
                    app.Get<Control>("ST_txt_trackingDomain").Text = "other.example";
                });
                // The default-domain button replaces the text typed above, so the saved domain is
                // the default, not other.example.
                app.Click("ST_btn_useDefaultTrackingDomain");
                // The per-batch label follows the track bar value at once.
                Assert.Equal("3", app.Ui(() => app.Get<Control>("ST_Lbl_PerBatch").Text));
            }

            // What was written to the settings file, not only what this run holds.
            Settings.Default.Reload();
            var s = Settings.Default;
            Assert.Equal(3, s.EmailsPerBatch);
            Assert.True(s.LoadContactsAutomatically && s.LoadContactsAutomaticallyAfterModify && s.MinimizeToTray && s.unSubscribes_OnStartup && s.enableOpenTracking);
            Assert.Equal("tracking-service.example", s.TrackingDomain);
            // The default domain is saved with HTTPS on.
            Assert.True(s.TrackingDomainHTTPS);

            // freshData: false keeps what the first run stored; LoadSavedSettings is called so the
            // controls are filled from the saved settings.
            using (var app = new AppHost(freshData: false).Licensed())
            {
                app.Call("LoadSavedSettings");
                // The track bar's Value is a float, hence 3f.
                Assert.Equal(3f, app.Ui(() => app.Get<RadTrackBar>("ST_TrackBar_PerBatch").Value));
                Assert.Equal("3", app.Ui(() => app.Get<Control>("ST_Lbl_PerBatch").Text));
                Assert.All(Boxes, box => Assert.True(app.Ui(() => app.Get<RadCheckBox>(box).Checked)));
                Assert.Equal("tracking-service.example", app.Ui(() => app.Get<Control>("ST_txt_trackingDomain").Text));
            }
        }

        /// <summary>
        /// Verify asks the DNS stand-in (stubs/dns_server.sh, started by .ci/run with a CNAME of
        /// track.shop.test to tracking-service.example) and calls the test endpoint over HTTP.
        /// </summary>
        [Fact]
        public void VerifySavesADomainWhoseCnameIsTheServiceAndNothingWithoutOne()
        {
            // The default domain is set first, so each failed check can be seen to leave it in
            // place.
            using var app = new AppHost().Licensed();
            app.Click("ST_btn_useDefaultTrackingDomain");
            // Types the domain with HTTPS off, clicks verify, and waits until the domain box is
            // enabled again, which marks the check as finished. It returns "verified label
            // visible,saved domain,saved HTTPS".
            string Verify(string domain)
            {
                app.Ui(() =>
                {
                    app.Get<Control>("ST_txt_trackingDomain").Text = domain;
                    app.Get<RadCheckBox>("ST_CheckBox_TrackingDomainHTTPS").Checked = false;
                });
                app.Click("ST_Btn_verifyTrackingDomain");
                AppHost.WaitFor(() => app.Ui(() => app.Get<Control>("ST_txt_trackingDomain").Enabled));
                Settings.Default.Reload();
                return app.Ui(() => app.Get<Control>("ST_lbl_trackingDomainVerified").Visible) + "," + Settings.Default.TrackingDomain + "," + Settings.Default.TrackingDomainHTTPS;
            }

            // With no CNAME nothing is saved: the default domain and its HTTPS flag stay, and the
            // message names the domain that was checked.
            Assert.Equal("False,tracking-service.example,True", Verify("mail.shop.test"));
            Assert.StartsWith("Cannot find a valid CNAME record for mail.shop.test!", app.LastDialog);
            Assert.Equal("False,tracking-service.example,True", Verify("track..shop.test")); // a name the lookup refuses
            Assert.StartsWith("Cannot find a valid CNAME record for track..shop.test!", app.LastDialog);
            // A matching CNAME saves the domain together with the unchecked HTTPS box and shows
            // the verified label.
            Assert.Equal("True,track.shop.test,False", Verify("track.shop.test"));
        }

        /// <summary>
        /// Mono starts a URL as a program looked up on PATH, so a script put at each address
        /// records that Process.Start was called with it.
        /// </summary>
        [Fact]
        public void HelpLinksStartTheirAddresses()
        {
            // A unique temporary directory per run keeps scripts and the record file from mixing
            // with another run.
            var bin = Path.Combine(Path.GetTempPath(), "links-" + Guid.NewGuid().ToString("N"));
            var opened = Path.Combine(bin, "opened");
            // Control name and the address its click must start; the last entry is a LinkLabel and
            // is clicked in a different way below.
            var links = new[]
            {
                ("ST_btn_Tutorials", "http://links.example/super-email-sender-tutorials"),
                ("ST_BtnSuggestFeature", "http://links.example/super-email-sender-suggest"),
                ("ST_Btn_GetSupport", "http://links.example/super-email-sender-forum"),
                ("ST_BtnMoreFreeTools", "http://links.example/super-email-sender-more"),
                ("ST_Donate", "http://short-links.example/super-email-sender-donate"),
                ("ST_linkGetLicenseAccount", "http://signup.example/account")
            };
            foreach (var (_, url) in links)
            {
                // The script's path under bin is the URL itself, with the double slash collapsed
                // as the file system would treat it.
                var script = Path.Combine(bin, url.Replace("//", "/"));
                Directory.CreateDirectory(Path.GetDirectoryName(script));
                // Every script appends its own URL to one shared file, so the file records each
                // address that was started.
                File.WriteAllText(script, "#!/bin/sh\necho " + url + " >> " + opened + "\n");
            }
            // The scripts must be executable before anything can run them.
            System.Diagnostics.Process.Start("chmod", "-R +x " + bin).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // bin goes ahead of the existing PATH entries, and the old PATH is restored in
            // finally.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using var app = new AppHost().Licensed();
                // Take(5) relies on the five buttons coming before the link label in links.
                foreach (var (control, _) in links.Take(5)) app.Click(control);
                // OnLinkClicked is not public, so reflection raises LinkClicked for the label's
                // first link.
                app.Ui(() =>
                {
                    var link = app.Get<LinkLabel>("ST_linkGetLicenseAccount");
                    typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                });
                // The scripts run as separate processes, so the test waits up to 10000 ms for one
                // line per address.
                AppHost.WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == links.Length, 10000);
                // Both sides are sorted because the processes can finish in any order.
                Assert.Equal(links.Select(l => l.Item2).OrderBy(u => u), File.ReadAllLines(opened).OrderBy(u => u));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }
    }
}
