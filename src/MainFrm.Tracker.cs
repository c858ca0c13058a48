/*
 * Switches the tracking tab between busy and idle: true disables refresh and the grid and shows
 * loading indicators; false reverses this.
 */
using System.Windows.Forms;

namespace SuperEmailSender
{
    public partial class MainFrm
    {
        private void EnableTrackingControls(bool status)
        {
            TR_BtnRefresh.Enabled = !status;
            TR_radGridView_CampaingsList.Enabled = !status;
            TR_pic_Loading.Visible = status;
            TR_ProgressBar.Visible = status;

        }
    }
}
