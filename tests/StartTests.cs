/*
 * Starts the app without calling Licensed and checks what an unlicensed start leaves: the status
 * text, disabled work pages and the settings page selected, including after a refused or empty
 * licence check. It also calls the start-up completion handler with an error and runs
 * HelperMethods.InvokeIfRequired with a throwing action, so these error paths run without any real
 * start-up failure.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    [Collection("ui")]
    public class StartTests
    {
        [Fact]
        public void StartWithoutLicenceDisablesWorkPagesAndSelectsSettings()
        {
            using var app = new AppHost();
            Assert.Equal("No License", app.Ui(() => app.Get<Control>("ST_Txt_LicenseStatus").Text));
            Assert.False(app.Ui(() => app.Get<RadPageViewPage>("radPageViewPageCB").Enabled));
            Assert.False(app.Ui(() => app.Get<RadPageViewPage>("radPageViewPageLM").Enabled));
            Assert.Equal("radPageViewPageST", app.Ui(() => app.Get<RadPageView>("radPageViewMain").SelectedPage.Name));
        }

        [Fact]
        public void CheckLicenseIsRefusedWhenTheLicenceServerIsUnreachable()
        {
            using var app = new AppHost();
            // Email and key are both set, so the check goes past its input and the failure comes
            // from the licence request itself.
            app.Ui(() => { app.Get<Control>("ST_Txt_Email").Text = "user@example.com"; app.Get<Control>("ST_Txt_Key").Text = "KEY-1"; });
            app.Click("ST_Btn_CheckLicense");
            Assert.Contains("Authentication Failure", app.LastDialog);
            Assert.Equal("No License", app.Ui(() => app.Get<Control>("ST_Txt_LicenseStatus").Text));
            Assert.False(app.Ui(() => app.Get<RadPageViewPage>("radPageViewPageCB").Enabled));
        }

        [Fact]
        public void CheckLicenseWithAnEmptyKeyLeavesTheSettingsPageUsable()
        {
            using var app = new AppHost();
            // Only the email is set; the key stays empty.
            app.Ui(() => app.Get<Control>("ST_Txt_Email").Text = "user@example.com");
            app.Click("ST_Btn_CheckLicense");
            Assert.Equal("No License", app.Ui(() => app.Get<Control>("ST_Txt_LicenseStatus").Text));
            // After the check, the key box and the check button stay enabled, so a key can still
            // be entered.
            Assert.True(app.Ui(() => app.Get<Control>("ST_Txt_Key").Enabled && app.Get<Control>("ST_Btn_CheckLicense").Enabled));
        }

        /// <summary>
        /// Start-up work that throws (a licence reply it cannot read) is logged and shown, and the
        /// work pages stay disabled.
        /// </summary>
        [Fact]
        public void FailedStartUpWorkIsLoggedAndShown()
        {
            using var app = new AppHost();
            // The completion handler is called directly with event args whose Error is set, as a
            // failed worker would report it; the sender is null.
            app.Call("backgroundWorkerStartup_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(null, new FormatException("bad reply"), false));
            AppHost.WaitFor(() => app.LastDialog != null);
            Assert.Equal("Error Starting The Application (bad reply) Error Code: MAIN003", app.LastDialog);
            // Exactly one logged error code, MAIN003, must be written for the failure.
            Assert.Equal(new[] { "MAIN003" }, LogsTests.ErrorCodes());
            Assert.False(app.Ui(() => app.Get<RadPageViewPage>("radPageViewPageCB").Enabled));
        }

        /// <summary>
        /// The helper every worker updates the window through runs a failing action once and hands
        /// its error to the caller, whose catch logs it.
        /// </summary>
        [Fact]
        public void InvokeIfRequiredRunsAFailingActionOnceAndPassesItsErrorOn()
        {
            using var app = new AppHost();
            var runs = 0;
            // GetBaseException unwraps any exception the helper wraps around the action's error,
            // so the original message is compared; a run count of 1 shows the action was not
            // retried.
            var error = Record.Exception(() => new SuperEmailSender.HelperMethods().InvokeIfRequired(app.Get<Control>("ST_Txt_Key"), () => { runs++; throw new FormatException("bad value"); }));
            Assert.Equal((1, "bad value"), (runs, error?.GetBaseException().Message));
        }
    }
}
