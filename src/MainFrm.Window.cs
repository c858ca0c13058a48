using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using global::SuperEmailSender.Properties;
using SuperEmailSender.DB;



namespace SuperEmailSender
{
	public partial class MainFrm : RadForm
	{
		// The DB wrappers open their files under data\ in their constructors, so the folders are
		// made here, before the instance field initialisers below run.
		static MainFrm()
		{
			Directory.CreateDirectory(Application.StartupPath + "\\data");
			Directory.CreateDirectory(Application.StartupPath + "\\data\\segments");
			Directory.CreateDirectory(Application.StartupPath + "\\data\\campaigns");
		}

		private readonly HelperMethods _helpers = new HelperMethods();
		private readonly DbWrapperSmtp _smtpDb = new DbWrapperSmtp();
		private readonly DbWrapperTemplates _templateDb = new DbWrapperTemplates();
		private readonly DbWrapperEmails _listsDb = new DbWrapperEmails();
		private readonly DbWrapperCampaigns _campaignsDb = new DbWrapperCampaigns();
		private readonly DbWrapperCampaignLogs _campaignsLogDb = new DbWrapperCampaignLogs();
		private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();
		private readonly DbWrapperLogs _logsDb = new DbWrapperLogs();
		private readonly DbWrapperUnSubscribers _unSubscribesDb = new DbWrapperUnSubscribers();

		// Passed to the delivery-service forms; LoadSettingsByLicense sets it from the licence.
		private bool _showAds = true;

		// Campaigns started from this window whose send thread has not ended yet. The run worker
		// adds 1, SendCampaignThread takes 1 off when its campaign ends.
		public int NumberOfRunningCampaigns;

		// List manager state shared between the handlers and their background workers.
		private bool LM_AddListFlag = true;
		private bool LM_loadContacts;
		private bool LM_DeleteFlag;
		private bool LM_duplicatesFlag;
		private bool LM_blockFlag;
		private bool LM_CS_doneFlag;
		private string LM_exportFileName = string.Empty;

		private bool CB_CampaignCreated_Success;

		public MainFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The start-up check runs once the window and its controls exist, so its InvokeIfRequired
		/// calls reach the UI thread.
		/// </summary>
		private void MainFrm_Shown(object sender, EventArgs e)
		{
			if (!backgroundWorkerStartup.IsBusy)
				backgroundWorkerStartup.RunWorkerAsync();
		}

		/// <summary>
		/// With "Minimize to tray" set, a minimised window is hidden and shown again from the
		/// tray icon.
		/// </summary>
		private void MainFrm_Resize(object sender, EventArgs e)
		{
			// While the icon shows, the window is already in the tray: Show() raises Resize while
			// the window is still minimised.
			if (WindowState != FormWindowState.Minimized || !Settings.Default.MinimizeToTray || notifyIconTray.Visible) return;
			Hide();
			notifyIconTray.Visible = true;
		}

		private void notifyIconTray_DoubleClick(object sender, EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			notifyIconTray.Visible = false;
		}

		/// <summary>
		/// Fills the campaigns page with the unarchived campaigns: item Text is the campaign id,
		/// sub-items are name, status word, list, sent / recipients, progress and start time. The
		/// handlers read the status word from sub-item 1. onStartup is true for the first load
		/// after the licence check: a campaign still marked running (1) then has no send thread in
		/// this process, so it is marked paused (2), which allows Restart and Stop. Safe to call
		/// from a worker thread.
		/// </summary>
		private void LoadCampaigns(bool onStartup)
		{
			try
			{
				var campaigns = _campaignsDb.GetUnArchivedCampaignsList().ToList();

				if (onStartup && NumberOfRunningCampaigns == 0)
				{
					foreach (var campaign in campaigns.Where(c => c.Status == 1))
					{
						_campaignsDb.UpdateCampaignStatus(2, campaign.Id);
						campaign.Status = 2;
					}
				}

				var listNames = new Dictionary<int, string>();
				foreach (var list in _listsDb.GetEmailLists())
					listNames[list.Id] = list.ListName;

				var items = new List<ListViewDataItem>();
				foreach (var campaign in campaigns)
				{
					var item = new ListViewDataItem { Text = campaign.Id.ToString() };
					item.SubItems.Add(campaign.Name);
					item.SubItems.Add(CampaignStatusWord(campaign.Status));
					item.SubItems.Add(listNames.TryGetValue(campaign.ListId, out var listName) ? listName : "-");
					item.SubItems.Add(campaign.SentEmails + " / " + campaign.Recipients);
					item.SubItems.Add(campaign.PercentageFinish + "%");
					item.SubItems.Add(campaign.StarTime.ToString("g"));
					items.Add(item);
				}

				_helpers.InvokeIfRequired(CP_List_Campaings, () =>
				{
					CP_List_Campaings.Items.Clear();
					foreach (var item in items)
						CP_List_Campaings.Items.Add(item);
				});
			}
			catch (Exception ex)
			{
				//record errorlog and show error message with error code
				_errorLogDb.RecordErrorLogRecord("CP003", ex.Message);
				MessageBox.Show("Error Loading Campaigns! (CP003): " + ex.Message, "Campaigns", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Campaign.Status as the words the campaign handlers compare: 0 waiting, 1 running,
		/// 2 paused, 3 finished, 4 stopped.
		/// </summary>
		private static string CampaignStatusWord(int status)
		{
			switch (status)
			{
				case 0: return "waiting";
				case 1: return "running";
				case 2: return "paused";
				case 3: return "finished";
				case 4: return "stopped";
				default: return status.ToString();
			}
		}

		/// <summary>
		/// Adds one line to a log box, in red when it reports an error, and scrolls to it. Safe to
		/// call from a worker thread.
		/// </summary>
		private void AddToLogBox(string text, bool isError, ListView logBox)
		{
			_helpers.InvokeIfRequired(logBox, () =>
			{
				var item = new ListViewItem(text);
				if (isError)
					item.ForeColor = Color.Red;
				logBox.Items.Add(item);
				logBox.EnsureVisible(logBox.Items.Count - 1);
			});
		}
	}
}
