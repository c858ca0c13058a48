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
            app.Ui(() => app.Get<Control>("ST_Txt_Email").Text = "user@example.com");
            app.Click("ST_Btn_CheckLicense");
            Assert.Equal("No License", app.Ui(() => app.Get<Control>("ST_Txt_LicenseStatus").Text));
            Assert.True(app.Ui(() => app.Get<Control>("ST_Txt_Key").Enabled && app.Get<Control>("ST_Btn_CheckLicense").Enabled));
        }
    }
}
