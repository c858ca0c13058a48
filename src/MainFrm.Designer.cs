using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpiceLogic.WinHTMLEditor.WinForm;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gauges;

namespace SuperEmailSender;

public partial class MainFrm
{
    private RadPageView radPageViewMain;
    private RadPageViewPage radPageViewPageCB;
    private RadPageViewPage radPageViewPageCP;
    private RadPageViewPage radPageViewPageLM;
    private RadPageViewPage radPageViewPageDS;
    private RadPageViewPage radPageViewPageTP;
    private RadPageViewPage radPageViewPageSL;
    private RadPageViewPage radPageViewPageST;
    private RadPageViewPage radPageViewPageTR;
    private Label CB_Lbl_CampaignName;
    private TextBox CB_TxtBx_CampaignName;
    private Label CB_Lbl_EmailList;
    private RadDropDownList CB_DropList_EmailLists;
    private Label CB_Lbl_Services;
    private RadListView CB_List_SmtpServices;
    private PictureBox CB_picAd;
    private RadCheckBox CB_CheckBox_SimulationMode;
    private Label CB_Lbl_TimePause;
    private NumericUpDown CB_Numeric_TimePause;
    private RadCheckBox CB_CheckBox_RandomTime;
    private RadRangeSelector CB_RangeSelector_RandomPause;
    private Label CB_Lbl_TemplateCategory;
    private RadDropDownList CB_DropList_TemplateCategories;
    private Label CB_Lbl_Templates;
    private RadListView CB_listview_Templates;
    private RadGroupBox CB_groupBoxHeaders;
    private Label CB_Lbl_HeaderName;
    private TextBox CB_TxtBx_HeaderName;
    private Label CB_Lbl_HeaderValue;
    private TextBox CB_TxtBx_HeaderValue;
    private RadButton CB_Btn_AddHeader;
    private RadButton CB_Btn_RemoveHeader;
    private ListView CB_ListBox_Headers;
    private Label CB_Lbl_TestEmail;
    private TextBox CB_TxtBx_TestEmail;
    private RadButton CB_Btn_TestEmail;
    private ListView CB_ListBox_TestEmailLog;
    private RadButton CB_Btn_CreateCampaign;
    private PictureBox CB_PictureBox_Loading;
    private RadProgressBar CB_progressBar_CreateCampaign;
    private RadButton CS_Btn_RunCampaign;
    private RadButton CP_Btn_Stop;
    private RadButton CP_Btn_RestartCampaign;
    private RadButton CP_Btn_ArchiveCampaign;
    private RadButton CP_Btn_Delete;
    private RadButton CP_Btn_Refresh;
    private RadLabel CP_lbl_StopCampaign;
    private RadListView CP_List_Campaings;
    private Label CP_Lbl_Progress;
    private RadProgressBar CP_progressBar;
    private Label CP_Lbl_Sent;
    private RadLabel Em_Lbl_Sent;
    private RadPanel CP_Panel_Loading;
    private Label CP_Lbl_Starting;
    private RadProgressBar CP_Progressbar_LoadingCampaign;
    private PictureBox CP_PicAd;
    private Label LM_Lbl_List;
    private RadDropDownList LM_Combo_Lists;
    private RadButton LM_Btn_LoadContacts;
    private RadButton LM_Btn_NewList;
    private RadButton LM_Btn_RenameList;
    private RadButton LM_Btn_DeleteList;
    private RadButton LM_Btn_ExportList;
    private RadButton LM_btn_ListFromContatcs;
    private RadGroupBox LM_GroupBox_ContactManage;
    private RadButton LM_Btn_AddContact;
    private RadButton LM_Btn_EditContact;
    private RadButton LM_Btn_ImportContacts;
    private RadButton LM_Btn_DeleteContacts;
    private RadButton LM_Btn_BlockEmails;
    private RadButton LM_Btn_UnblockEmails;
    private RadButton LM_Btn_removeDuplicates;
    private Label LM_Lbl_Contacts;
    private RadLabel lblemailsCount;
    private Label LM_Lbl_Blocked;
    private RadLabel LM_Lbl_BlockedEmails;
    private Label LM_Lbl_Duplicates;
    private RadLabel LM_lbl_DuplcateEmails;
    private RadLabel LM_labelNoData;
    private RadProgressBar LM_ProgressBar;
    private PictureBox LM_PicBx_Loading;
    private RadGridView LM_GridView_Emails;
    private PictureBox LM_picAd;
    private RadButton radButtonAddSMTP;
    private RadButton radButtonEditSMTP;
    private RadButton radButtonDeleteSMTP;
    private RadButton radButtonRefreshSMTPs;
    private RadListView radListViewSMTPs;
    private PictureBox DS_picAd;
    private Label TP_Lbl_Category;
    private RadDropDownList TP_Combo_templateCategories;
    private RadButton TP_Btn_AddCategory;
    private RadButton TP_Btn_RenameCategory;
    private RadButton TP_Btn_DeleteCategory;
    private ListView TP_ListViewMain_TemplatesList;
    private RadButton TP_Btn_AddTemplate;
    private RadButton TP_Btn_RenameTemplate;
    private RadButton TP_Btn_DeleteTemplate;
    private Label TP_Lbl_Subject;
    private TextBox TP_TxtBx_SubjectLine;
    private WinFormHtmlEditor TP_WinEditor_TemplateEditor;
    private PictureBox TP_picAd;
    private RadButton LOG_Btn_LoadCampaings;
    private RadButton LOG_Btn_DeleteCampaign;
    private RadButton LOG_Btn_ClearLogs;
    private RadButton LOG_Btn_CreateListFromUnDelivered;
    private PictureBox SL_picAd;
    private RadGridView LOG_radGridView_CampaingsList;
    private Label LOG_Lbl_Campaign;
    private RadLabel LOG_lbl_SelectedCampaign;
    private RadLabel LOG_lbl_simulated;
    private RadListView LOG_radlist_Logs;
    private Label LOG_Lbl_Thread;
    private RadDropDownList LOG_dropDown_Threads;
    private Label LOG_Lbl_ThreadSent;
    private RadLabel LOG_lbl_ThreadEmailsSent;
    private RadListView LOG_radListView_SendingLog;
    private RadListView LOG_radListView_SentLog;
    private RadGroupBox ST_Grp_License;
    private Label ST_Lbl_Email;
    private TextBox ST_Txt_Email;
    private Label ST_Lbl_Key;
    private TextBox ST_Txt_Key;
    private RadButton ST_Btn_CheckLicense;
    private PictureBox ST_pic_Loading;
    private Label ST_Lbl_LicenseStatus;
    private TextBox ST_Txt_LicenseStatus;
    private LinkLabel ST_linkGetLicenseAccount;
    private RadGroupBox ST_Grp_Application;
    private RadCheckBox ST_Checkbox_ToTray;
    private RadCheckBox ST_CheckBox_HandleUnSubscribes;
    private RadButton ST_BtnHandleUnsubs;
    private PictureBox ST_Pic_UnSubHandle;
    private RadProgressBar ST_progressUnSubs;
    private RadGroupBox ST_Grp_ListManager;
    private RadCheckBox ST_CheckBox_LoadContactsAutomatically;
    private RadCheckBox ST_CheckBox_LoadContactsAutomaticallyAfterContactModify;
    private RadGroupBox ST_Grp_MultiThread;
    private RadTrackBar ST_TrackBar_PerBatch;
    private RadLabel ST_Lbl_PerBatch;
    private RadGroupBox ST_Grp_Advanced;
    private RadCheckBox ST_CheckBox_EnableOpenTracking;
    private Label ST_Lbl_TrackingDomain;
    private TextBox ST_txt_trackingDomain;
    private RadCheckBox ST_CheckBox_TrackingDomainHTTPS;
    private RadButton ST_Btn_verifyTrackingDomain;
    private RadButton ST_btn_useDefaultTrackingDomain;
    private PictureBox ST_picLoadingVerifyDomain;
    private RadLabel ST_lbl_trackingDomainVerified;
    private RadGroupBox ST_Grp_Help;
    private RadButton ST_btn_Tutorials;
    private RadButton ST_BtnSuggestFeature;
    private RadButton ST_Btn_GetSupport;
    private RadButton ST_BtnMoreFreeTools;
    private RadButton ST_Donate;
    private RadButton TR_Btn_LoadCampaigns;
    private RadButton TR_BtnRefresh;
    private PictureBox TR_pic_Loading;
    private RadProgressBar TR_ProgressBar;
    private RadGridView TR_radGridView_CampaingsList;
    private Label TR_Lbl_OpenRate;
    private RadRadialGauge TR_GaugeOpenRate;
    private Label TR_Lbl_SentRate;
    private RadRadialGauge TR_GaugeSentRate;
    private Label TR_Lbl_UnSubs;
    private RadRadialGauge TR_GaugeUnSubs;
    private PictureBox TR_PicAd;
    private RadStatusStrip radStatusStrip1;
    private RadLabelElement StatusLabelElementLoading;
    private RadLabelElement Main_labelStatusLoadingGif;
    private RadLabelElement Main_Lbl_UpdateAvailable;
    private RadButtonElement MainBtnUpdate;
    private RadLabelElement Main_Label_CampaingsActive;
    private RadLabelElement StatusLabelElementHandleUnSubs;
    private BackgroundWorker backgroundWorkerStartup;
    private BackgroundWorker backgroundWorkerLicense;
    private BackgroundWorker backgroundWorkerHandleSubscribes;
    private BackgroundWorker CB_backgroundWorker_TestEmail;
    private BackgroundWorker CB_backgroundWorker_CreateCampaign;
    private BackgroundWorker CP_backgroundWorker_RunCampaign;
    private BackgroundWorker CP_backgroundWorker_StopCampaign;
    private BackgroundWorker LM_backgroundWorker_LoadEmails;
    private BackgroundWorker LM_backgroundWorker_DeleteEmailLIst;
    private BackgroundWorker LM_backgroundWorker_ExportList;
    private BackgroundWorker LM_backgroundWorkerRemoveDuplicates;
    private BackgroundWorker LM_backgroundWorker_DeleteEmails;
    private BackgroundWorker LM_backgroundWorker_Block;
    private BackgroundWorker LM_backgroundWorker_ListFromContacts;
    private BackgroundWorker TR_BackWorker_RefreshTracking;
    private SaveFileDialog saveFileDialogExportList;
    private NotifyIcon notifyIconTray;

    private IContainer components = null;

    // Dispose(bool) is in MainFrm.TrackingAndLinks.cs.

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var listViewDetailColumn1 = new ListViewDetailColumn("Column 1", "Name");
        var listViewDetailColumn2 = new ListViewDetailColumn("Column 2", "Type");
        var listViewDetailColumn3 = new ListViewDetailColumn("Column 3", "From");
        var listViewDetailColumn4 = new ListViewDetailColumn("Column 4", "From Name");
        var listViewDetailColumn5 = new ListViewDetailColumn("Column 5", "Reply To");
        var listViewDetailColumn6 = new ListViewDetailColumn("Column 6", "Sent");
        var listViewDetailColumn7 = new ListViewDetailColumn("Column 7", "Template");
        var columnHeader8 = new ColumnHeader();
        var columnHeader9 = new ColumnHeader();
        var columnHeader10 = new ColumnHeader();
        var listViewDetailColumn11 = new ListViewDetailColumn("Column 11", "Name");
        var listViewDetailColumn12 = new ListViewDetailColumn("Column 12", "Status");
        var listViewDetailColumn13 = new ListViewDetailColumn("Column 13", "List");
        var listViewDetailColumn14 = new ListViewDetailColumn("Column 14", "Sent");
        var listViewDetailColumn15 = new ListViewDetailColumn("Column 15", "Progress");
        var listViewDetailColumn16 = new ListViewDetailColumn("Column 16", "Start Time");
        var listViewDetailColumn17 = new ListViewDetailColumn("Column 17", "Name");
        var listViewDetailColumn18 = new ListViewDetailColumn("Column 18", "Type");
        var listViewDetailColumn19 = new ListViewDetailColumn("Column 19", "From");
        var listViewDetailColumn20 = new ListViewDetailColumn("Column 20", "From Name");
        var listViewDetailColumn21 = new ListViewDetailColumn("Column 21", "Reply To");
        var listViewDetailColumn22 = new ListViewDetailColumn("Column 22", "Total Sent");
        var columnHeader23 = new ColumnHeader();
        radPageViewMain = new RadPageView();
        radPageViewPageCB = new RadPageViewPage();
        radPageViewPageCP = new RadPageViewPage();
        radPageViewPageLM = new RadPageViewPage();
        radPageViewPageDS = new RadPageViewPage();
        radPageViewPageTP = new RadPageViewPage();
        radPageViewPageSL = new RadPageViewPage();
        radPageViewPageST = new RadPageViewPage();
        radPageViewPageTR = new RadPageViewPage();
        CB_Lbl_CampaignName = new Label();
        CB_TxtBx_CampaignName = new TextBox();
        CB_Lbl_EmailList = new Label();
        CB_DropList_EmailLists = new RadDropDownList();
        CB_Lbl_Services = new Label();
        CB_List_SmtpServices = new RadListView();
        CB_picAd = new PictureBox();
        CB_CheckBox_SimulationMode = new RadCheckBox();
        CB_Lbl_TimePause = new Label();
        CB_Numeric_TimePause = new NumericUpDown();
        CB_CheckBox_RandomTime = new RadCheckBox();
        CB_RangeSelector_RandomPause = new RadRangeSelector();
        CB_Lbl_TemplateCategory = new Label();
        CB_DropList_TemplateCategories = new RadDropDownList();
        CB_Lbl_Templates = new Label();
        CB_listview_Templates = new RadListView();
        CB_groupBoxHeaders = new RadGroupBox();
        CB_Lbl_HeaderName = new Label();
        CB_TxtBx_HeaderName = new TextBox();
        CB_Lbl_HeaderValue = new Label();
        CB_TxtBx_HeaderValue = new TextBox();
        CB_Btn_AddHeader = new RadButton();
        CB_Btn_RemoveHeader = new RadButton();
        CB_ListBox_Headers = new ListView();
        CB_Lbl_TestEmail = new Label();
        CB_TxtBx_TestEmail = new TextBox();
        CB_Btn_TestEmail = new RadButton();
        CB_ListBox_TestEmailLog = new ListView();
        CB_Btn_CreateCampaign = new RadButton();
        CB_PictureBox_Loading = new PictureBox();
        CB_progressBar_CreateCampaign = new RadProgressBar();
        CS_Btn_RunCampaign = new RadButton();
        CP_Btn_Stop = new RadButton();
        CP_Btn_RestartCampaign = new RadButton();
        CP_Btn_ArchiveCampaign = new RadButton();
        CP_Btn_Delete = new RadButton();
        CP_Btn_Refresh = new RadButton();
        CP_lbl_StopCampaign = new RadLabel();
        CP_List_Campaings = new RadListView();
        CP_Lbl_Progress = new Label();
        CP_progressBar = new RadProgressBar();
        CP_Lbl_Sent = new Label();
        Em_Lbl_Sent = new RadLabel();
        CP_Panel_Loading = new RadPanel();
        CP_Lbl_Starting = new Label();
        CP_Progressbar_LoadingCampaign = new RadProgressBar();
        CP_PicAd = new PictureBox();
        LM_Lbl_List = new Label();
        LM_Combo_Lists = new RadDropDownList();
        LM_Btn_LoadContacts = new RadButton();
        LM_Btn_NewList = new RadButton();
        LM_Btn_RenameList = new RadButton();
        LM_Btn_DeleteList = new RadButton();
        LM_Btn_ExportList = new RadButton();
        LM_btn_ListFromContatcs = new RadButton();
        LM_GroupBox_ContactManage = new RadGroupBox();
        LM_Btn_AddContact = new RadButton();
        LM_Btn_EditContact = new RadButton();
        LM_Btn_ImportContacts = new RadButton();
        LM_Btn_DeleteContacts = new RadButton();
        LM_Btn_BlockEmails = new RadButton();
        LM_Btn_UnblockEmails = new RadButton();
        LM_Btn_removeDuplicates = new RadButton();
        LM_Lbl_Contacts = new Label();
        lblemailsCount = new RadLabel();
        LM_Lbl_Blocked = new Label();
        LM_Lbl_BlockedEmails = new RadLabel();
        LM_Lbl_Duplicates = new Label();
        LM_lbl_DuplcateEmails = new RadLabel();
        LM_labelNoData = new RadLabel();
        LM_ProgressBar = new RadProgressBar();
        LM_PicBx_Loading = new PictureBox();
        LM_GridView_Emails = new RadGridView();
        LM_picAd = new PictureBox();
        radButtonAddSMTP = new RadButton();
        radButtonEditSMTP = new RadButton();
        radButtonDeleteSMTP = new RadButton();
        radButtonRefreshSMTPs = new RadButton();
        radListViewSMTPs = new RadListView();
        DS_picAd = new PictureBox();
        TP_Lbl_Category = new Label();
        TP_Combo_templateCategories = new RadDropDownList();
        TP_Btn_AddCategory = new RadButton();
        TP_Btn_RenameCategory = new RadButton();
        TP_Btn_DeleteCategory = new RadButton();
        TP_ListViewMain_TemplatesList = new ListView();
        TP_Btn_AddTemplate = new RadButton();
        TP_Btn_RenameTemplate = new RadButton();
        TP_Btn_DeleteTemplate = new RadButton();
        TP_Lbl_Subject = new Label();
        TP_TxtBx_SubjectLine = new TextBox();
        TP_WinEditor_TemplateEditor = new WinFormHtmlEditor();
        TP_picAd = new PictureBox();
        LOG_Btn_LoadCampaings = new RadButton();
        LOG_Btn_DeleteCampaign = new RadButton();
        LOG_Btn_ClearLogs = new RadButton();
        LOG_Btn_CreateListFromUnDelivered = new RadButton();
        SL_picAd = new PictureBox();
        LOG_radGridView_CampaingsList = new RadGridView();
        LOG_Lbl_Campaign = new Label();
        LOG_lbl_SelectedCampaign = new RadLabel();
        LOG_lbl_simulated = new RadLabel();
        LOG_radlist_Logs = new RadListView();
        LOG_Lbl_Thread = new Label();
        LOG_dropDown_Threads = new RadDropDownList();
        LOG_Lbl_ThreadSent = new Label();
        LOG_lbl_ThreadEmailsSent = new RadLabel();
        LOG_radListView_SendingLog = new RadListView();
        LOG_radListView_SentLog = new RadListView();
        ST_Grp_License = new RadGroupBox();
        ST_Lbl_Email = new Label();
        ST_Txt_Email = new TextBox();
        ST_Lbl_Key = new Label();
        ST_Txt_Key = new TextBox();
        ST_Btn_CheckLicense = new RadButton();
        ST_pic_Loading = new PictureBox();
        ST_Lbl_LicenseStatus = new Label();
        ST_Txt_LicenseStatus = new TextBox();
        ST_linkGetLicenseAccount = new LinkLabel();
        ST_Grp_Application = new RadGroupBox();
        ST_Checkbox_ToTray = new RadCheckBox();
        ST_CheckBox_HandleUnSubscribes = new RadCheckBox();
        ST_BtnHandleUnsubs = new RadButton();
        ST_Pic_UnSubHandle = new PictureBox();
        ST_progressUnSubs = new RadProgressBar();
        ST_Grp_ListManager = new RadGroupBox();
        ST_CheckBox_LoadContactsAutomatically = new RadCheckBox();
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify = new RadCheckBox();
        ST_Grp_MultiThread = new RadGroupBox();
        ST_TrackBar_PerBatch = new RadTrackBar();
        ST_Lbl_PerBatch = new RadLabel();
        ST_Grp_Advanced = new RadGroupBox();
        ST_CheckBox_EnableOpenTracking = new RadCheckBox();
        ST_Lbl_TrackingDomain = new Label();
        ST_txt_trackingDomain = new TextBox();
        ST_CheckBox_TrackingDomainHTTPS = new RadCheckBox();
        ST_Btn_verifyTrackingDomain = new RadButton();
        ST_btn_useDefaultTrackingDomain = new RadButton();
        ST_picLoadingVerifyDomain = new PictureBox();
        ST_lbl_trackingDomainVerified = new RadLabel();
        ST_Grp_Help = new RadGroupBox();
        ST_btn_Tutorials = new RadButton();
        ST_BtnSuggestFeature = new RadButton();
        ST_Btn_GetSupport = new RadButton();
        ST_BtnMoreFreeTools = new RadButton();
        ST_Donate = new RadButton();
        TR_Btn_LoadCampaigns = new RadButton();
        TR_BtnRefresh = new RadButton();
        TR_pic_Loading = new PictureBox();
        TR_ProgressBar = new RadProgressBar();
        TR_radGridView_CampaingsList = new RadGridView();
        TR_Lbl_OpenRate = new Label();
        TR_GaugeOpenRate = new RadRadialGauge();
        TR_Lbl_SentRate = new Label();
        TR_GaugeSentRate = new RadRadialGauge();
        TR_Lbl_UnSubs = new Label();
        TR_GaugeUnSubs = new RadRadialGauge();
        TR_PicAd = new PictureBox();
        radStatusStrip1 = new RadStatusStrip();
        StatusLabelElementLoading = new RadLabelElement();
        Main_labelStatusLoadingGif = new RadLabelElement();
        Main_Lbl_UpdateAvailable = new RadLabelElement();
        MainBtnUpdate = new RadButtonElement();
        Main_Label_CampaingsActive = new RadLabelElement();
        StatusLabelElementHandleUnSubs = new RadLabelElement();
        backgroundWorkerStartup = new BackgroundWorker();
        backgroundWorkerLicense = new BackgroundWorker();
        backgroundWorkerHandleSubscribes = new BackgroundWorker();
        CB_backgroundWorker_TestEmail = new BackgroundWorker();
        CB_backgroundWorker_CreateCampaign = new BackgroundWorker();
        CP_backgroundWorker_RunCampaign = new BackgroundWorker();
        CP_backgroundWorker_StopCampaign = new BackgroundWorker();
        LM_backgroundWorker_LoadEmails = new BackgroundWorker();
        LM_backgroundWorker_DeleteEmailLIst = new BackgroundWorker();
        LM_backgroundWorker_ExportList = new BackgroundWorker();
        LM_backgroundWorkerRemoveDuplicates = new BackgroundWorker();
        LM_backgroundWorker_DeleteEmails = new BackgroundWorker();
        LM_backgroundWorker_Block = new BackgroundWorker();
        LM_backgroundWorker_ListFromContacts = new BackgroundWorker();
        TR_BackWorker_RefreshTracking = new BackgroundWorker();
        saveFileDialogExportList = new SaveFileDialog();
        notifyIconTray = new NotifyIcon(components);
        ((ISupportInitialize)CB_picAd).BeginInit();
        ((ISupportInitialize)CB_Numeric_TimePause).BeginInit();
        ((ISupportInitialize)CB_PictureBox_Loading).BeginInit();
        ((ISupportInitialize)CP_PicAd).BeginInit();
        ((ISupportInitialize)LM_PicBx_Loading).BeginInit();
        ((ISupportInitialize)LM_picAd).BeginInit();
        ((ISupportInitialize)DS_picAd).BeginInit();
        ((ISupportInitialize)TP_picAd).BeginInit();
        ((ISupportInitialize)SL_picAd).BeginInit();
        ((ISupportInitialize)ST_pic_Loading).BeginInit();
        ((ISupportInitialize)ST_Pic_UnSubHandle).BeginInit();
        ((ISupportInitialize)ST_picLoadingVerifyDomain).BeginInit();
        ((ISupportInitialize)TR_pic_Loading).BeginInit();
        ((ISupportInitialize)TR_PicAd).BeginInit();
        radPageViewMain.SuspendLayout();
        radPageViewPageCB.SuspendLayout();
        radPageViewPageCP.SuspendLayout();
        radPageViewPageLM.SuspendLayout();
        radPageViewPageDS.SuspendLayout();
        radPageViewPageTP.SuspendLayout();
        radPageViewPageSL.SuspendLayout();
        radPageViewPageST.SuspendLayout();
        radPageViewPageTR.SuspendLayout();
        CB_groupBoxHeaders.SuspendLayout();
        CP_Panel_Loading.SuspendLayout();
        LM_GroupBox_ContactManage.SuspendLayout();
        ST_Grp_License.SuspendLayout();
        ST_Grp_Application.SuspendLayout();
        ST_Grp_ListManager.SuspendLayout();
        ST_Grp_MultiThread.SuspendLayout();
        ST_Grp_Advanced.SuspendLayout();
        ST_Grp_Help.SuspendLayout();
        SuspendLayout();
        // 
        // radPageViewMain
        // 
        radPageViewMain.Controls.Add(radPageViewPageCB);
        radPageViewMain.Controls.Add(radPageViewPageCP);
        radPageViewMain.Controls.Add(radPageViewPageLM);
        radPageViewMain.Controls.Add(radPageViewPageDS);
        radPageViewMain.Controls.Add(radPageViewPageTP);
        radPageViewMain.Controls.Add(radPageViewPageSL);
        radPageViewMain.Controls.Add(radPageViewPageST);
        radPageViewMain.Controls.Add(radPageViewPageTR);
        radPageViewMain.Dock = DockStyle.Fill;
        radPageViewMain.Location = new Point(0, 0);
        radPageViewMain.Name = "radPageViewMain";
        radPageViewMain.SelectedPage = radPageViewPageCB;
        radPageViewMain.Size = new Size(1160, 696);
        radPageViewMain.TabIndex = 0;
        // 
        // radPageViewPageCB
        // 
        radPageViewPageCB.Controls.Add(CB_Lbl_CampaignName);
        radPageViewPageCB.Controls.Add(CB_TxtBx_CampaignName);
        radPageViewPageCB.Controls.Add(CB_Lbl_EmailList);
        radPageViewPageCB.Controls.Add(CB_DropList_EmailLists);
        radPageViewPageCB.Controls.Add(CB_Lbl_Services);
        radPageViewPageCB.Controls.Add(CB_List_SmtpServices);
        radPageViewPageCB.Controls.Add(CB_picAd);
        radPageViewPageCB.Controls.Add(CB_CheckBox_SimulationMode);
        radPageViewPageCB.Controls.Add(CB_Lbl_TimePause);
        radPageViewPageCB.Controls.Add(CB_Numeric_TimePause);
        radPageViewPageCB.Controls.Add(CB_CheckBox_RandomTime);
        radPageViewPageCB.Controls.Add(CB_RangeSelector_RandomPause);
        radPageViewPageCB.Controls.Add(CB_Lbl_TemplateCategory);
        radPageViewPageCB.Controls.Add(CB_DropList_TemplateCategories);
        radPageViewPageCB.Controls.Add(CB_Lbl_Templates);
        radPageViewPageCB.Controls.Add(CB_listview_Templates);
        radPageViewPageCB.Controls.Add(CB_groupBoxHeaders);
        radPageViewPageCB.Controls.Add(CB_Lbl_TestEmail);
        radPageViewPageCB.Controls.Add(CB_TxtBx_TestEmail);
        radPageViewPageCB.Controls.Add(CB_Btn_TestEmail);
        radPageViewPageCB.Controls.Add(CB_ListBox_TestEmailLog);
        radPageViewPageCB.Controls.Add(CB_Btn_CreateCampaign);
        radPageViewPageCB.Controls.Add(CB_PictureBox_Loading);
        radPageViewPageCB.Controls.Add(CB_progressBar_CreateCampaign);
        radPageViewPageCB.Location = new Point(5, 31);
        radPageViewPageCB.Name = "radPageViewPageCB";
        radPageViewPageCB.Enabled = false;
        radPageViewPageCB.Size = new Size(1150, 660);
        radPageViewPageCB.Text = "Campaign Builder";
        // 
        // radPageViewPageCP
        // 
        radPageViewPageCP.Controls.Add(CS_Btn_RunCampaign);
        radPageViewPageCP.Controls.Add(CP_Btn_Stop);
        radPageViewPageCP.Controls.Add(CP_Btn_RestartCampaign);
        radPageViewPageCP.Controls.Add(CP_Btn_ArchiveCampaign);
        radPageViewPageCP.Controls.Add(CP_Btn_Delete);
        radPageViewPageCP.Controls.Add(CP_Btn_Refresh);
        radPageViewPageCP.Controls.Add(CP_lbl_StopCampaign);
        radPageViewPageCP.Controls.Add(CP_List_Campaings);
        radPageViewPageCP.Controls.Add(CP_Lbl_Progress);
        radPageViewPageCP.Controls.Add(CP_progressBar);
        radPageViewPageCP.Controls.Add(CP_Lbl_Sent);
        radPageViewPageCP.Controls.Add(Em_Lbl_Sent);
        radPageViewPageCP.Controls.Add(CP_Panel_Loading);
        radPageViewPageCP.Controls.Add(CP_PicAd);
        radPageViewPageCP.Location = new Point(5, 31);
        radPageViewPageCP.Name = "radPageViewPageCP";
        radPageViewPageCP.Enabled = false;
        radPageViewPageCP.Size = new Size(1150, 660);
        radPageViewPageCP.Text = "Campaigns";
        // 
        // radPageViewPageLM
        // 
        radPageViewPageLM.Controls.Add(LM_Lbl_List);
        radPageViewPageLM.Controls.Add(LM_Combo_Lists);
        radPageViewPageLM.Controls.Add(LM_Btn_LoadContacts);
        radPageViewPageLM.Controls.Add(LM_Btn_NewList);
        radPageViewPageLM.Controls.Add(LM_Btn_RenameList);
        radPageViewPageLM.Controls.Add(LM_Btn_DeleteList);
        radPageViewPageLM.Controls.Add(LM_Btn_ExportList);
        radPageViewPageLM.Controls.Add(LM_btn_ListFromContatcs);
        radPageViewPageLM.Controls.Add(LM_GroupBox_ContactManage);
        radPageViewPageLM.Controls.Add(LM_Lbl_Contacts);
        radPageViewPageLM.Controls.Add(lblemailsCount);
        radPageViewPageLM.Controls.Add(LM_Lbl_Blocked);
        radPageViewPageLM.Controls.Add(LM_Lbl_BlockedEmails);
        radPageViewPageLM.Controls.Add(LM_Lbl_Duplicates);
        radPageViewPageLM.Controls.Add(LM_lbl_DuplcateEmails);
        radPageViewPageLM.Controls.Add(LM_labelNoData);
        radPageViewPageLM.Controls.Add(LM_ProgressBar);
        radPageViewPageLM.Controls.Add(LM_PicBx_Loading);
        radPageViewPageLM.Controls.Add(LM_GridView_Emails);
        radPageViewPageLM.Controls.Add(LM_picAd);
        radPageViewPageLM.Location = new Point(5, 31);
        radPageViewPageLM.Name = "radPageViewPageLM";
        radPageViewPageLM.Enabled = false;
        radPageViewPageLM.Size = new Size(1150, 660);
        radPageViewPageLM.Text = "Lists";
        // 
        // radPageViewPageDS
        // 
        radPageViewPageDS.Controls.Add(radButtonAddSMTP);
        radPageViewPageDS.Controls.Add(radButtonEditSMTP);
        radPageViewPageDS.Controls.Add(radButtonDeleteSMTP);
        radPageViewPageDS.Controls.Add(radButtonRefreshSMTPs);
        radPageViewPageDS.Controls.Add(radListViewSMTPs);
        radPageViewPageDS.Controls.Add(DS_picAd);
        radPageViewPageDS.Location = new Point(5, 31);
        radPageViewPageDS.Name = "radPageViewPageDS";
        radPageViewPageDS.Enabled = false;
        radPageViewPageDS.Size = new Size(1150, 660);
        radPageViewPageDS.Text = "Delivery Services";
        // 
        // radPageViewPageTP
        // 
        radPageViewPageTP.Controls.Add(TP_Lbl_Category);
        radPageViewPageTP.Controls.Add(TP_Combo_templateCategories);
        radPageViewPageTP.Controls.Add(TP_Btn_AddCategory);
        radPageViewPageTP.Controls.Add(TP_Btn_RenameCategory);
        radPageViewPageTP.Controls.Add(TP_Btn_DeleteCategory);
        radPageViewPageTP.Controls.Add(TP_ListViewMain_TemplatesList);
        radPageViewPageTP.Controls.Add(TP_Btn_AddTemplate);
        radPageViewPageTP.Controls.Add(TP_Btn_RenameTemplate);
        radPageViewPageTP.Controls.Add(TP_Btn_DeleteTemplate);
        radPageViewPageTP.Controls.Add(TP_Lbl_Subject);
        radPageViewPageTP.Controls.Add(TP_TxtBx_SubjectLine);
        radPageViewPageTP.Controls.Add(TP_WinEditor_TemplateEditor);
        radPageViewPageTP.Controls.Add(TP_picAd);
        radPageViewPageTP.Location = new Point(5, 31);
        radPageViewPageTP.Name = "radPageViewPageTP";
        radPageViewPageTP.Enabled = false;
        radPageViewPageTP.Size = new Size(1150, 660);
        radPageViewPageTP.Text = "Templates";
        radPageViewPageTP.Paint += radPageViewPageTP_Paint;
        // 
        // radPageViewPageSL
        // 
        radPageViewPageSL.Controls.Add(LOG_Btn_LoadCampaings);
        radPageViewPageSL.Controls.Add(LOG_Btn_DeleteCampaign);
        radPageViewPageSL.Controls.Add(LOG_Btn_ClearLogs);
        radPageViewPageSL.Controls.Add(LOG_Btn_CreateListFromUnDelivered);
        radPageViewPageSL.Controls.Add(SL_picAd);
        radPageViewPageSL.Controls.Add(LOG_radGridView_CampaingsList);
        radPageViewPageSL.Controls.Add(LOG_Lbl_Campaign);
        radPageViewPageSL.Controls.Add(LOG_lbl_SelectedCampaign);
        radPageViewPageSL.Controls.Add(LOG_lbl_simulated);
        radPageViewPageSL.Controls.Add(LOG_radlist_Logs);
        radPageViewPageSL.Controls.Add(LOG_Lbl_Thread);
        radPageViewPageSL.Controls.Add(LOG_dropDown_Threads);
        radPageViewPageSL.Controls.Add(LOG_Lbl_ThreadSent);
        radPageViewPageSL.Controls.Add(LOG_lbl_ThreadEmailsSent);
        radPageViewPageSL.Controls.Add(LOG_radListView_SendingLog);
        radPageViewPageSL.Controls.Add(LOG_radListView_SentLog);
        radPageViewPageSL.Location = new Point(5, 31);
        radPageViewPageSL.Name = "radPageViewPageSL";
        radPageViewPageSL.Enabled = false;
        radPageViewPageSL.Size = new Size(1150, 660);
        radPageViewPageSL.Text = "Logs";
        // 
        // radPageViewPageST
        // 
        radPageViewPageST.Controls.Add(ST_Grp_License);
        radPageViewPageST.Controls.Add(ST_Grp_Application);
        radPageViewPageST.Controls.Add(ST_Grp_ListManager);
        radPageViewPageST.Controls.Add(ST_Grp_MultiThread);
        radPageViewPageST.Controls.Add(ST_Grp_Advanced);
        radPageViewPageST.Controls.Add(ST_Grp_Help);
        radPageViewPageST.Location = new Point(5, 31);
        radPageViewPageST.Name = "radPageViewPageST";
        radPageViewPageST.Size = new Size(1150, 660);
        radPageViewPageST.Text = "Settings";
        // 
        // radPageViewPageTR
        // 
        radPageViewPageTR.Controls.Add(TR_Btn_LoadCampaigns);
        radPageViewPageTR.Controls.Add(TR_BtnRefresh);
        radPageViewPageTR.Controls.Add(TR_pic_Loading);
        radPageViewPageTR.Controls.Add(TR_ProgressBar);
        radPageViewPageTR.Controls.Add(TR_radGridView_CampaingsList);
        radPageViewPageTR.Controls.Add(TR_Lbl_OpenRate);
        radPageViewPageTR.Controls.Add(TR_GaugeOpenRate);
        radPageViewPageTR.Controls.Add(TR_Lbl_SentRate);
        radPageViewPageTR.Controls.Add(TR_GaugeSentRate);
        radPageViewPageTR.Controls.Add(TR_Lbl_UnSubs);
        radPageViewPageTR.Controls.Add(TR_GaugeUnSubs);
        radPageViewPageTR.Controls.Add(TR_PicAd);
        radPageViewPageTR.Location = new Point(5, 31);
        radPageViewPageTR.Name = "radPageViewPageTR";
        radPageViewPageTR.Enabled = false;
        radPageViewPageTR.Size = new Size(1150, 660);
        radPageViewPageTR.Text = "Tracking";
        // 
        // CB_Lbl_CampaignName
        // 
        CB_Lbl_CampaignName.AutoSize = true;
        CB_Lbl_CampaignName.Location = new Point(10, 10);
        CB_Lbl_CampaignName.Name = "CB_Lbl_CampaignName";
        CB_Lbl_CampaignName.Size = new Size(97, 15);
        CB_Lbl_CampaignName.Text = "Campaign name";
        // 
        // CB_TxtBx_CampaignName
        // 
        CB_TxtBx_CampaignName.Location = new Point(10, 30);
        CB_TxtBx_CampaignName.Name = "CB_TxtBx_CampaignName";
        CB_TxtBx_CampaignName.Size = new Size(350, 20);
        CB_TxtBx_CampaignName.TabIndex = 0;
        CB_TxtBx_CampaignName.Tag = "0";
        CB_TxtBx_CampaignName.TextChanged += CB_TxtBx_CampaignName_TextChanged;
        // 
        // CB_Lbl_EmailList
        // 
        CB_Lbl_EmailList.AutoSize = true;
        CB_Lbl_EmailList.Location = new Point(10, 60);
        CB_Lbl_EmailList.Name = "CB_Lbl_EmailList";
        CB_Lbl_EmailList.Size = new Size(76, 15);
        CB_Lbl_EmailList.Text = "Email list";
        // 
        // CB_DropList_EmailLists
        // 
        CB_DropList_EmailLists.DropDownStyle = RadDropDownStyle.DropDownList;
        CB_DropList_EmailLists.Location = new Point(10, 80);
        CB_DropList_EmailLists.Name = "CB_DropList_EmailLists";
        CB_DropList_EmailLists.Size = new Size(350, 20);
        CB_DropList_EmailLists.TabIndex = 1;
        // 
        // CB_Lbl_Services
        // 
        CB_Lbl_Services.AutoSize = true;
        CB_Lbl_Services.Location = new Point(10, 110);
        CB_Lbl_Services.Name = "CB_Lbl_Services";
        CB_Lbl_Services.Size = new Size(300, 15);
        CB_Lbl_Services.Text = "Delivery services (check the ones to use)";
        // 
        // CB_List_SmtpServices
        // 
        listViewDetailColumn1.HeaderText = "Name";
        listViewDetailColumn2.HeaderText = "Type";
        listViewDetailColumn3.HeaderText = "From";
        listViewDetailColumn4.HeaderText = "From Name";
        listViewDetailColumn5.HeaderText = "Reply To";
        listViewDetailColumn6.HeaderText = "Sent";
        CB_List_SmtpServices.Columns.AddRange(new ListViewDetailColumn[] { listViewDetailColumn1, listViewDetailColumn2, listViewDetailColumn3, listViewDetailColumn4, listViewDetailColumn5, listViewDetailColumn6 });
        CB_List_SmtpServices.Location = new Point(10, 130);
        CB_List_SmtpServices.Name = "CB_List_SmtpServices";
        CB_List_SmtpServices.ShowCheckBoxes = true;
        CB_List_SmtpServices.Size = new Size(350, 155);
        CB_List_SmtpServices.TabIndex = 2;
        CB_List_SmtpServices.ViewType = ListViewType.DetailsView;
        CB_List_SmtpServices.ItemCheckedChanged += CB_List_SmtpServices_ItemCheckedChanged;
        CB_List_SmtpServices.SelectedItemChanged += CB_List_SmtpServices_SelectedItemChanged;
        // 
        // CB_picAd
        // 
        CB_picAd.BorderStyle = BorderStyle.FixedSingle;
        CB_picAd.Cursor = Cursors.Hand;
        CB_picAd.Location = new Point(10, 292);
        CB_picAd.Name = "CB_picAd";
        CB_picAd.Size = new Size(350, 98);
        CB_picAd.SizeMode = PictureBoxSizeMode.Zoom;
        CB_picAd.TabStop = false;
        CB_picAd.Click += CB_picAd_Click;
        // 
        // CB_CheckBox_SimulationMode
        // 
        CB_CheckBox_SimulationMode.Location = new Point(10, 400);
        CB_CheckBox_SimulationMode.Name = "CB_CheckBox_SimulationMode";
        CB_CheckBox_SimulationMode.Size = new Size(135, 18);
        CB_CheckBox_SimulationMode.TabIndex = 3;
        CB_CheckBox_SimulationMode.Text = "Simulation mode";
        // 
        // CB_Lbl_TimePause
        // 
        CB_Lbl_TimePause.AutoSize = true;
        CB_Lbl_TimePause.Location = new Point(10, 432);
        CB_Lbl_TimePause.Name = "CB_Lbl_TimePause";
        CB_Lbl_TimePause.Size = new Size(111, 15);
        CB_Lbl_TimePause.Text = "Pause (seconds)";
        // 
        // CB_Numeric_TimePause
        // 
        CB_Numeric_TimePause.Location = new Point(130, 430);
        CB_Numeric_TimePause.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
        CB_Numeric_TimePause.Name = "CB_Numeric_TimePause";
        CB_Numeric_TimePause.Size = new Size(80, 20);
        CB_Numeric_TimePause.TabIndex = 4;
        // 
        // CB_CheckBox_RandomTime
        // 
        CB_CheckBox_RandomTime.Location = new Point(10, 462);
        CB_CheckBox_RandomTime.Name = "CB_CheckBox_RandomTime";
        CB_CheckBox_RandomTime.Size = new Size(184, 18);
        CB_CheckBox_RandomTime.TabIndex = 5;
        CB_CheckBox_RandomTime.Text = "Random pause (seconds)";
        // 
        // CB_RangeSelector_RandomPause
        // 
        CB_RangeSelector_RandomPause.EndRange = 30F;
        CB_RangeSelector_RandomPause.Location = new Point(10, 487);
        CB_RangeSelector_RandomPause.Name = "CB_RangeSelector_RandomPause";
        CB_RangeSelector_RandomPause.Size = new Size(350, 60);
        CB_RangeSelector_RandomPause.StartRange = 10F;
        CB_RangeSelector_RandomPause.TabIndex = 6;
        // 
        // CB_Lbl_TemplateCategory
        // 
        CB_Lbl_TemplateCategory.AutoSize = true;
        CB_Lbl_TemplateCategory.Location = new Point(380, 10);
        CB_Lbl_TemplateCategory.Name = "CB_Lbl_TemplateCategory";
        CB_Lbl_TemplateCategory.Size = new Size(125, 15);
        CB_Lbl_TemplateCategory.Text = "Template category";
        // 
        // CB_DropList_TemplateCategories
        // 
        CB_DropList_TemplateCategories.DropDownStyle = RadDropDownStyle.DropDownList;
        CB_DropList_TemplateCategories.Location = new Point(380, 30);
        CB_DropList_TemplateCategories.Name = "CB_DropList_TemplateCategories";
        CB_DropList_TemplateCategories.Size = new Size(350, 20);
        CB_DropList_TemplateCategories.TabIndex = 7;
        CB_DropList_TemplateCategories.SelectedIndexChanged += CB_DropList_TemplateCategories_SelectedIndexChanged;
        // 
        // CB_Lbl_Templates
        // 
        CB_Lbl_Templates.AutoSize = true;
        CB_Lbl_Templates.Location = new Point(380, 60);
        CB_Lbl_Templates.Name = "CB_Lbl_Templates";
        CB_Lbl_Templates.Size = new Size(300, 15);
        CB_Lbl_Templates.Text = "Templates (check the ones to use)";
        // 
        // CB_listview_Templates
        // 
        listViewDetailColumn7.HeaderText = "Template";
        CB_listview_Templates.Columns.AddRange(new ListViewDetailColumn[] { listViewDetailColumn7 });
        CB_listview_Templates.Location = new Point(380, 80);
        CB_listview_Templates.Name = "CB_listview_Templates";
        CB_listview_Templates.ShowCheckBoxes = true;
        CB_listview_Templates.Size = new Size(350, 200);
        CB_listview_Templates.TabIndex = 8;
        CB_listview_Templates.ViewType = ListViewType.DetailsView;
        CB_listview_Templates.ItemCheckedChanged += CB_listview_Templates_ItemCheckedChanged;
        CB_listview_Templates.SelectedItemChanged += CB_listview_Templates_SelectedItemChanged;
        // 
        // CB_groupBoxHeaders
        // 
        CB_groupBoxHeaders.Controls.Add(CB_Lbl_HeaderName);
        CB_groupBoxHeaders.Controls.Add(CB_TxtBx_HeaderName);
        CB_groupBoxHeaders.Controls.Add(CB_Lbl_HeaderValue);
        CB_groupBoxHeaders.Controls.Add(CB_TxtBx_HeaderValue);
        CB_groupBoxHeaders.Controls.Add(CB_Btn_AddHeader);
        CB_groupBoxHeaders.Controls.Add(CB_Btn_RemoveHeader);
        CB_groupBoxHeaders.Controls.Add(CB_ListBox_Headers);
        CB_groupBoxHeaders.HeaderText = "Custom headers";
        CB_groupBoxHeaders.Location = new Point(380, 290);
        CB_groupBoxHeaders.Name = "CB_groupBoxHeaders";
        CB_groupBoxHeaders.Size = new Size(350, 257);
        CB_groupBoxHeaders.TabIndex = 9;
        CB_groupBoxHeaders.Text = "Custom headers";
        // 
        // CB_Lbl_HeaderName
        // 
        CB_Lbl_HeaderName.AutoSize = true;
        CB_Lbl_HeaderName.Location = new Point(10, 25);
        CB_Lbl_HeaderName.Name = "CB_Lbl_HeaderName";
        CB_Lbl_HeaderName.Size = new Size(40, 15);
        CB_Lbl_HeaderName.Text = "Name";
        // 
        // CB_TxtBx_HeaderName
        // 
        CB_TxtBx_HeaderName.Location = new Point(55, 22);
        CB_TxtBx_HeaderName.Name = "CB_TxtBx_HeaderName";
        CB_TxtBx_HeaderName.Size = new Size(115, 20);
        CB_TxtBx_HeaderName.TabIndex = 0;
        // 
        // CB_Lbl_HeaderValue
        // 
        CB_Lbl_HeaderValue.AutoSize = true;
        CB_Lbl_HeaderValue.Location = new Point(178, 25);
        CB_Lbl_HeaderValue.Name = "CB_Lbl_HeaderValue";
        CB_Lbl_HeaderValue.Size = new Size(40, 15);
        CB_Lbl_HeaderValue.Text = "Value";
        // 
        // CB_TxtBx_HeaderValue
        // 
        CB_TxtBx_HeaderValue.Location = new Point(222, 22);
        CB_TxtBx_HeaderValue.Name = "CB_TxtBx_HeaderValue";
        CB_TxtBx_HeaderValue.Size = new Size(118, 20);
        CB_TxtBx_HeaderValue.TabIndex = 1;
        // 
        // CB_Btn_AddHeader
        // 
        CB_Btn_AddHeader.Location = new Point(10, 50);
        CB_Btn_AddHeader.Name = "CB_Btn_AddHeader";
        CB_Btn_AddHeader.Size = new Size(80, 26);
        CB_Btn_AddHeader.TabIndex = 2;
        CB_Btn_AddHeader.Text = "Add";
        CB_Btn_AddHeader.Click += CB_Btn_AddHeader_Click;
        // 
        // CB_Btn_RemoveHeader
        // 
        CB_Btn_RemoveHeader.Location = new Point(100, 50);
        CB_Btn_RemoveHeader.Name = "CB_Btn_RemoveHeader";
        CB_Btn_RemoveHeader.Size = new Size(80, 26);
        CB_Btn_RemoveHeader.TabIndex = 3;
        CB_Btn_RemoveHeader.Text = "Remove";
        CB_Btn_RemoveHeader.Click += CB_Btn_RemoveHeader_Click;
        // 
        // CB_ListBox_Headers
        // 
        columnHeader8.Text = "Name";
        columnHeader8.Width = 120;
        columnHeader9.Text = "Value";
        columnHeader9.Width = 120;
        CB_ListBox_Headers.Columns.AddRange(new ColumnHeader[] { columnHeader8, columnHeader9 });
        CB_ListBox_Headers.FullRowSelect = true;
        CB_ListBox_Headers.HideSelection = false;
        CB_ListBox_Headers.Location = new Point(10, 84);
        CB_ListBox_Headers.Name = "CB_ListBox_Headers";
        CB_ListBox_Headers.Size = new Size(330, 163);
        CB_ListBox_Headers.TabIndex = 4;
        CB_ListBox_Headers.View = View.Details;
        // 
        // CB_Lbl_TestEmail
        // 
        CB_Lbl_TestEmail.AutoSize = true;
        CB_Lbl_TestEmail.Location = new Point(750, 10);
        CB_Lbl_TestEmail.Name = "CB_Lbl_TestEmail";
        CB_Lbl_TestEmail.Size = new Size(132, 15);
        CB_Lbl_TestEmail.Text = "Test email address";
        // 
        // CB_TxtBx_TestEmail
        // 
        CB_TxtBx_TestEmail.Location = new Point(750, 30);
        CB_TxtBx_TestEmail.Name = "CB_TxtBx_TestEmail";
        CB_TxtBx_TestEmail.Size = new Size(280, 20);
        CB_TxtBx_TestEmail.TabIndex = 10;
        // 
        // CB_Btn_TestEmail
        // 
        CB_Btn_TestEmail.Location = new Point(1040, 27);
        CB_Btn_TestEmail.Name = "CB_Btn_TestEmail";
        CB_Btn_TestEmail.Size = new Size(100, 26);
        CB_Btn_TestEmail.TabIndex = 11;
        CB_Btn_TestEmail.Text = "Send";
        CB_Btn_TestEmail.Click += BtnSendTest_Click;
        // 
        // CB_ListBox_TestEmailLog
        // 
        columnHeader10.Text = "Log";
        columnHeader10.Width = 365;
        CB_ListBox_TestEmailLog.Columns.AddRange(new ColumnHeader[] { columnHeader10 });
        CB_ListBox_TestEmailLog.FullRowSelect = true;
        CB_ListBox_TestEmailLog.HeaderStyle = ColumnHeaderStyle.None;
        CB_ListBox_TestEmailLog.Location = new Point(750, 60);
        CB_ListBox_TestEmailLog.Name = "CB_ListBox_TestEmailLog";
        CB_ListBox_TestEmailLog.Size = new Size(390, 220);
        CB_ListBox_TestEmailLog.TabIndex = 12;
        CB_ListBox_TestEmailLog.View = View.Details;
        CB_ListBox_TestEmailLog.Visible = false;
        // 
        // CB_Btn_CreateCampaign
        // 
        CB_Btn_CreateCampaign.Location = new Point(750, 300);
        CB_Btn_CreateCampaign.Name = "CB_Btn_CreateCampaign";
        CB_Btn_CreateCampaign.Size = new Size(200, 30);
        CB_Btn_CreateCampaign.TabIndex = 13;
        CB_Btn_CreateCampaign.Text = "Create Campaign";
        CB_Btn_CreateCampaign.Click += BtnRunCampaign_Click;
        // 
        // CB_PictureBox_Loading
        // 
        CB_PictureBox_Loading.Location = new Point(960, 300);
        CB_PictureBox_Loading.Name = "CB_PictureBox_Loading";
        CB_PictureBox_Loading.Size = new Size(30, 30);
        CB_PictureBox_Loading.SizeMode = PictureBoxSizeMode.Zoom;
        CB_PictureBox_Loading.TabStop = false;
        CB_PictureBox_Loading.Visible = false;
        // 
        // CB_progressBar_CreateCampaign
        // 
        CB_progressBar_CreateCampaign.Location = new Point(750, 340);
        CB_progressBar_CreateCampaign.Name = "CB_progressBar_CreateCampaign";
        CB_progressBar_CreateCampaign.Size = new Size(390, 20);
        CB_progressBar_CreateCampaign.TabIndex = 14;
        CB_progressBar_CreateCampaign.Visible = false;
        // 
        // CS_Btn_RunCampaign
        // 
        CS_Btn_RunCampaign.Enabled = false;
        CS_Btn_RunCampaign.Location = new Point(10, 10);
        CS_Btn_RunCampaign.Name = "CS_Btn_RunCampaign";
        CS_Btn_RunCampaign.Size = new Size(100, 26);
        CS_Btn_RunCampaign.TabIndex = 0;
        CS_Btn_RunCampaign.Text = "Run";
        CS_Btn_RunCampaign.Click += CS_Btn_RunCampaign_Click;
        // 
        // CP_Btn_Stop
        // 
        CP_Btn_Stop.Enabled = false;
        CP_Btn_Stop.Location = new Point(120, 10);
        CP_Btn_Stop.Name = "CP_Btn_Stop";
        CP_Btn_Stop.Size = new Size(100, 26);
        CP_Btn_Stop.TabIndex = 1;
        CP_Btn_Stop.Text = "Stop";
        CP_Btn_Stop.Click += CP_Btn_Stop_Click;
        // 
        // CP_Btn_RestartCampaign
        // 
        CP_Btn_RestartCampaign.Enabled = false;
        CP_Btn_RestartCampaign.Location = new Point(230, 10);
        CP_Btn_RestartCampaign.Name = "CP_Btn_RestartCampaign";
        CP_Btn_RestartCampaign.Size = new Size(100, 26);
        CP_Btn_RestartCampaign.TabIndex = 2;
        CP_Btn_RestartCampaign.Text = "Restart";
        CP_Btn_RestartCampaign.Click += CP_Btn_RestartCampaign_Click;
        // 
        // CP_Btn_ArchiveCampaign
        // 
        CP_Btn_ArchiveCampaign.Enabled = false;
        CP_Btn_ArchiveCampaign.Location = new Point(340, 10);
        CP_Btn_ArchiveCampaign.Name = "CP_Btn_ArchiveCampaign";
        CP_Btn_ArchiveCampaign.Size = new Size(100, 26);
        CP_Btn_ArchiveCampaign.TabIndex = 3;
        CP_Btn_ArchiveCampaign.Text = "Archive";
        CP_Btn_ArchiveCampaign.Click += CP_Btn_ArchiveCampaign_Click;
        // 
        // CP_Btn_Delete
        // 
        CP_Btn_Delete.Enabled = false;
        CP_Btn_Delete.Location = new Point(450, 10);
        CP_Btn_Delete.Name = "CP_Btn_Delete";
        CP_Btn_Delete.Size = new Size(100, 26);
        CP_Btn_Delete.TabIndex = 4;
        CP_Btn_Delete.Text = "Delete";
        CP_Btn_Delete.Click += CP_Btn_Delete_Click;
        // 
        // CP_Btn_Refresh
        // 
        CP_Btn_Refresh.Location = new Point(560, 10);
        CP_Btn_Refresh.Name = "CP_Btn_Refresh";
        CP_Btn_Refresh.Size = new Size(100, 26);
        CP_Btn_Refresh.TabIndex = 5;
        CP_Btn_Refresh.Text = "Refresh";
        CP_Btn_Refresh.Click += CP_Btn_Refresh_Click;
        // 
        // CP_lbl_StopCampaign
        // 
        CP_lbl_StopCampaign.Location = new Point(680, 14);
        CP_lbl_StopCampaign.Name = "CP_lbl_StopCampaign";
        CP_lbl_StopCampaign.Size = new Size(160, 18);
        CP_lbl_StopCampaign.TabIndex = 6;
        CP_lbl_StopCampaign.Text = "Stopping campaign...";
        CP_lbl_StopCampaign.Visible = false;
        // 
        // CP_List_Campaings
        // 
        listViewDetailColumn11.HeaderText = "Name";
        listViewDetailColumn12.HeaderText = "Status";
        listViewDetailColumn13.HeaderText = "List";
        listViewDetailColumn14.HeaderText = "Sent";
        listViewDetailColumn15.HeaderText = "Progress";
        listViewDetailColumn16.HeaderText = "Start Time";
        CP_List_Campaings.Columns.AddRange(new ListViewDetailColumn[] { listViewDetailColumn11, listViewDetailColumn12, listViewDetailColumn13, listViewDetailColumn14, listViewDetailColumn15, listViewDetailColumn16 });
        CP_List_Campaings.Location = new Point(10, 45);
        CP_List_Campaings.Name = "CP_List_Campaings";
        CP_List_Campaings.Size = new Size(945, 450);
        CP_List_Campaings.TabIndex = 7;
        CP_List_Campaings.ViewType = ListViewType.DetailsView;
        CP_List_Campaings.SelectedItemChanged += CP_List_Campaings_SelectedItemChanged;
        // 
        // CP_Lbl_Progress
        // 
        CP_Lbl_Progress.AutoSize = true;
        CP_Lbl_Progress.Location = new Point(10, 508);
        CP_Lbl_Progress.Name = "CP_Lbl_Progress";
        CP_Lbl_Progress.Size = new Size(60, 15);
        CP_Lbl_Progress.Text = "Progress";
        // 
        // CP_progressBar
        // 
        CP_progressBar.Location = new Point(80, 505);
        CP_progressBar.Name = "CP_progressBar";
        CP_progressBar.Size = new Size(400, 22);
        CP_progressBar.TabIndex = 8;
        // 
        // CP_Lbl_Sent
        // 
        CP_Lbl_Sent.AutoSize = true;
        CP_Lbl_Sent.Location = new Point(500, 508);
        CP_Lbl_Sent.Name = "CP_Lbl_Sent";
        CP_Lbl_Sent.Size = new Size(35, 15);
        CP_Lbl_Sent.Text = "Sent";
        // 
        // Em_Lbl_Sent
        // 
        Em_Lbl_Sent.Location = new Point(540, 508);
        Em_Lbl_Sent.Name = "Em_Lbl_Sent";
        Em_Lbl_Sent.Size = new Size(150, 18);
        Em_Lbl_Sent.TabIndex = 9;
        Em_Lbl_Sent.Text = "0 / 0";
        // 
        // CP_Panel_Loading
        // 
        CP_Panel_Loading.Controls.Add(CP_Lbl_Starting);
        CP_Panel_Loading.Controls.Add(CP_Progressbar_LoadingCampaign);
        CP_Panel_Loading.Location = new Point(755, 505);
        CP_Panel_Loading.Name = "CP_Panel_Loading";
        CP_Panel_Loading.Size = new Size(190, 60);
        CP_Panel_Loading.TabIndex = 10;
        CP_Panel_Loading.Visible = false;
        // 
        // CP_Lbl_Starting
        // 
        CP_Lbl_Starting.AutoSize = true;
        CP_Lbl_Starting.Location = new Point(10, 8);
        CP_Lbl_Starting.Name = "CP_Lbl_Starting";
        CP_Lbl_Starting.Size = new Size(150, 15);
        CP_Lbl_Starting.Text = "Starting campaign...";
        // 
        // CP_Progressbar_LoadingCampaign
        // 
        CP_Progressbar_LoadingCampaign.Location = new Point(10, 30);
        CP_Progressbar_LoadingCampaign.Name = "CP_Progressbar_LoadingCampaign";
        CP_Progressbar_LoadingCampaign.Size = new Size(170, 20);
        CP_Progressbar_LoadingCampaign.TabIndex = 0;
        // 
        // CP_PicAd
        // 
        CP_PicAd.BorderStyle = BorderStyle.FixedSingle;
        CP_PicAd.Cursor = Cursors.Hand;
        CP_PicAd.Location = new Point(965, 45);
        CP_PicAd.Name = "CP_PicAd";
        CP_PicAd.Size = new Size(175, 450);
        CP_PicAd.SizeMode = PictureBoxSizeMode.Zoom;
        CP_PicAd.TabStop = false;
        CP_PicAd.Click += CP_PicAd_Click;
        // 
        // LM_Lbl_List
        // 
        LM_Lbl_List.AutoSize = true;
        LM_Lbl_List.Location = new Point(10, 14);
        LM_Lbl_List.Name = "LM_Lbl_List";
        LM_Lbl_List.Size = new Size(35, 15);
        LM_Lbl_List.Text = "List";
        // 
        // LM_Combo_Lists
        // 
        LM_Combo_Lists.DropDownStyle = RadDropDownStyle.DropDownList;
        LM_Combo_Lists.Location = new Point(50, 10);
        LM_Combo_Lists.Name = "LM_Combo_Lists";
        LM_Combo_Lists.Size = new Size(250, 20);
        LM_Combo_Lists.TabIndex = 0;
        LM_Combo_Lists.SelectedIndexChanged += LM_Combo_Lists_SelectedIndexChanged;
        // 
        // LM_Btn_LoadContacts
        // 
        LM_Btn_LoadContacts.Location = new Point(310, 8);
        LM_Btn_LoadContacts.Name = "LM_Btn_LoadContacts";
        LM_Btn_LoadContacts.Size = new Size(110, 26);
        LM_Btn_LoadContacts.TabIndex = 1;
        LM_Btn_LoadContacts.Text = "Load Contacts";
        LM_Btn_LoadContacts.Click += RadButtonLoadEmails_Click;
        // 
        // LM_Btn_NewList
        // 
        LM_Btn_NewList.Location = new Point(430, 8);
        LM_Btn_NewList.Name = "LM_Btn_NewList";
        LM_Btn_NewList.Size = new Size(90, 26);
        LM_Btn_NewList.TabIndex = 2;
        LM_Btn_NewList.Text = "New List";
        LM_Btn_NewList.Click += BtnNewList_Click;
        // 
        // LM_Btn_RenameList
        // 
        LM_Btn_RenameList.Location = new Point(530, 8);
        LM_Btn_RenameList.Name = "LM_Btn_RenameList";
        LM_Btn_RenameList.Size = new Size(90, 26);
        LM_Btn_RenameList.TabIndex = 3;
        LM_Btn_RenameList.Text = "Rename";
        LM_Btn_RenameList.Click += BtnRenameList_Click;
        // 
        // LM_Btn_DeleteList
        // 
        LM_Btn_DeleteList.Location = new Point(630, 8);
        LM_Btn_DeleteList.Name = "LM_Btn_DeleteList";
        LM_Btn_DeleteList.Size = new Size(90, 26);
        LM_Btn_DeleteList.TabIndex = 4;
        LM_Btn_DeleteList.Text = "Delete List";
        LM_Btn_DeleteList.Click += LM_Btn_DeleteList_Click;
        // 
        // LM_Btn_ExportList
        // 
        LM_Btn_ExportList.Location = new Point(730, 8);
        LM_Btn_ExportList.Name = "LM_Btn_ExportList";
        LM_Btn_ExportList.Size = new Size(90, 26);
        LM_Btn_ExportList.TabIndex = 5;
        LM_Btn_ExportList.Text = "Export CSV";
        LM_Btn_ExportList.Click += LM_Btn_ExportList_Click;
        // 
        // LM_btn_ListFromContatcs
        // 
        LM_btn_ListFromContatcs.Location = new Point(830, 8);
        LM_btn_ListFromContatcs.Name = "LM_btn_ListFromContatcs";
        LM_btn_ListFromContatcs.Size = new Size(138, 26);
        LM_btn_ListFromContatcs.TabIndex = 6;
        LM_btn_ListFromContatcs.Text = "List From Selected";
        LM_btn_ListFromContatcs.Click += LM_btn_ListFromContatcs_Click;
        // 
        // LM_GroupBox_ContactManage
        // 
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_AddContact);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_EditContact);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_ImportContacts);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_DeleteContacts);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_BlockEmails);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_UnblockEmails);
        LM_GroupBox_ContactManage.Controls.Add(LM_Btn_removeDuplicates);
        LM_GroupBox_ContactManage.HeaderText = "Contacts";
        LM_GroupBox_ContactManage.Location = new Point(10, 42);
        LM_GroupBox_ContactManage.Name = "LM_GroupBox_ContactManage";
        LM_GroupBox_ContactManage.Size = new Size(958, 60);
        LM_GroupBox_ContactManage.TabIndex = 7;
        LM_GroupBox_ContactManage.Text = "Contacts";
        // 
        // LM_Btn_AddContact
        // 
        LM_Btn_AddContact.Location = new Point(10, 24);
        LM_Btn_AddContact.Name = "LM_Btn_AddContact";
        LM_Btn_AddContact.Size = new Size(100, 26);
        LM_Btn_AddContact.TabIndex = 0;
        LM_Btn_AddContact.Text = "Add";
        LM_Btn_AddContact.Click += LM_Btn_AddContact_Click;
        // 
        // LM_Btn_EditContact
        // 
        LM_Btn_EditContact.Location = new Point(120, 24);
        LM_Btn_EditContact.Name = "LM_Btn_EditContact";
        LM_Btn_EditContact.Size = new Size(100, 26);
        LM_Btn_EditContact.TabIndex = 1;
        LM_Btn_EditContact.Text = "Edit";
        LM_Btn_EditContact.Click += LM_Btn_EditContact_Click;
        // 
        // LM_Btn_ImportContacts
        // 
        LM_Btn_ImportContacts.Location = new Point(230, 24);
        LM_Btn_ImportContacts.Name = "LM_Btn_ImportContacts";
        LM_Btn_ImportContacts.Size = new Size(100, 26);
        LM_Btn_ImportContacts.TabIndex = 2;
        LM_Btn_ImportContacts.Text = "Import CSV";
        LM_Btn_ImportContacts.Click += LM_Btn_ImportContacts_Click;
        // 
        // LM_Btn_DeleteContacts
        // 
        LM_Btn_DeleteContacts.Location = new Point(340, 24);
        LM_Btn_DeleteContacts.Name = "LM_Btn_DeleteContacts";
        LM_Btn_DeleteContacts.Size = new Size(100, 26);
        LM_Btn_DeleteContacts.TabIndex = 3;
        LM_Btn_DeleteContacts.Text = "Delete";
        LM_Btn_DeleteContacts.Click += BtnDeleteEmailRecords_Click;
        // 
        // LM_Btn_BlockEmails
        // 
        LM_Btn_BlockEmails.Location = new Point(450, 24);
        LM_Btn_BlockEmails.Name = "LM_Btn_BlockEmails";
        LM_Btn_BlockEmails.Size = new Size(100, 26);
        LM_Btn_BlockEmails.TabIndex = 4;
        LM_Btn_BlockEmails.Text = "Block";
        LM_Btn_BlockEmails.Click += LM_Btn_BlockEmails_Click;
        // 
        // LM_Btn_UnblockEmails
        // 
        LM_Btn_UnblockEmails.Location = new Point(560, 24);
        LM_Btn_UnblockEmails.Name = "LM_Btn_UnblockEmails";
        LM_Btn_UnblockEmails.Size = new Size(100, 26);
        LM_Btn_UnblockEmails.TabIndex = 5;
        LM_Btn_UnblockEmails.Text = "Unblock";
        LM_Btn_UnblockEmails.Click += LM_Btn_UnblockEmails_Click;
        // 
        // LM_Btn_removeDuplicates
        // 
        LM_Btn_removeDuplicates.Location = new Point(670, 24);
        LM_Btn_removeDuplicates.Name = "LM_Btn_removeDuplicates";
        LM_Btn_removeDuplicates.Size = new Size(140, 26);
        LM_Btn_removeDuplicates.TabIndex = 6;
        LM_Btn_removeDuplicates.Text = "Remove Duplicates";
        LM_Btn_removeDuplicates.Click += LM_Btn_removeDuplicates_Click;
        // 
        // LM_Lbl_Contacts
        // 
        LM_Lbl_Contacts.AutoSize = true;
        LM_Lbl_Contacts.Location = new Point(10, 112);
        LM_Lbl_Contacts.Name = "LM_Lbl_Contacts";
        LM_Lbl_Contacts.Size = new Size(60, 15);
        LM_Lbl_Contacts.Text = "Contacts:";
        // 
        // lblemailsCount
        // 
        lblemailsCount.Location = new Point(72, 112);
        lblemailsCount.Name = "lblemailsCount";
        lblemailsCount.Size = new Size(70, 18);
        lblemailsCount.TabIndex = 8;
        lblemailsCount.Text = "0";
        // 
        // LM_Lbl_Blocked
        // 
        LM_Lbl_Blocked.AutoSize = true;
        LM_Lbl_Blocked.Location = new Point(150, 112);
        LM_Lbl_Blocked.Name = "LM_Lbl_Blocked";
        LM_Lbl_Blocked.Size = new Size(55, 15);
        LM_Lbl_Blocked.Text = "Blocked:";
        // 
        // LM_Lbl_BlockedEmails
        // 
        LM_Lbl_BlockedEmails.Location = new Point(207, 112);
        LM_Lbl_BlockedEmails.Name = "LM_Lbl_BlockedEmails";
        LM_Lbl_BlockedEmails.Size = new Size(65, 18);
        LM_Lbl_BlockedEmails.TabIndex = 9;
        LM_Lbl_BlockedEmails.Text = "0";
        // 
        // LM_Lbl_Duplicates
        // 
        LM_Lbl_Duplicates.AutoSize = true;
        LM_Lbl_Duplicates.Location = new Point(280, 112);
        LM_Lbl_Duplicates.Name = "LM_Lbl_Duplicates";
        LM_Lbl_Duplicates.Size = new Size(70, 15);
        LM_Lbl_Duplicates.Text = "Duplicates:";
        // 
        // LM_lbl_DuplcateEmails
        // 
        LM_lbl_DuplcateEmails.Location = new Point(352, 112);
        LM_lbl_DuplcateEmails.Name = "LM_lbl_DuplcateEmails";
        LM_lbl_DuplcateEmails.Size = new Size(200, 18);
        LM_lbl_DuplcateEmails.TabIndex = 10;
        LM_lbl_DuplcateEmails.Text = "(Press Load Contacts To Get)";
        // 
        // LM_labelNoData
        // 
        LM_labelNoData.Location = new Point(560, 112);
        LM_labelNoData.Name = "LM_labelNoData";
        LM_labelNoData.Size = new Size(60, 18);
        LM_labelNoData.TabIndex = 11;
        LM_labelNoData.Text = "No data";
        // 
        // LM_ProgressBar
        // 
        LM_ProgressBar.Location = new Point(630, 109);
        LM_ProgressBar.Name = "LM_ProgressBar";
        LM_ProgressBar.Size = new Size(240, 20);
        LM_ProgressBar.TabIndex = 12;
        LM_ProgressBar.Visible = false;
        // 
        // LM_PicBx_Loading
        // 
        LM_PicBx_Loading.Location = new Point(885, 106);
        LM_PicBx_Loading.Name = "LM_PicBx_Loading";
        LM_PicBx_Loading.Size = new Size(28, 28);
        LM_PicBx_Loading.SizeMode = PictureBoxSizeMode.Zoom;
        LM_PicBx_Loading.TabStop = false;
        LM_PicBx_Loading.Visible = false;
        // 
        // LM_GridView_Emails
        // 
        LM_GridView_Emails.Location = new Point(10, 140);
        LM_GridView_Emails.MultiSelect = true;
        LM_GridView_Emails.Name = "LM_GridView_Emails";
        LM_GridView_Emails.ReadOnly = true;
        LM_GridView_Emails.Size = new Size(958, 480);
        LM_GridView_Emails.TabIndex = 13;
        // 
        // LM_picAd
        // 
        LM_picAd.BorderStyle = BorderStyle.FixedSingle;
        LM_picAd.Cursor = Cursors.Hand;
        LM_picAd.Location = new Point(978, 42);
        LM_picAd.Name = "LM_picAd";
        LM_picAd.Size = new Size(162, 578);
        LM_picAd.SizeMode = PictureBoxSizeMode.Zoom;
        LM_picAd.TabStop = false;
        LM_picAd.Click += LM_picAd_Click;
        // 
        // radButtonAddSMTP
        // 
        radButtonAddSMTP.Location = new Point(10, 10);
        radButtonAddSMTP.Name = "radButtonAddSMTP";
        radButtonAddSMTP.Size = new Size(100, 26);
        radButtonAddSMTP.TabIndex = 0;
        radButtonAddSMTP.Text = "Add";
        radButtonAddSMTP.Click += radButtonAddSMTP_Click;
        // 
        // radButtonEditSMTP
        // 
        radButtonEditSMTP.Location = new Point(120, 10);
        radButtonEditSMTP.Name = "radButtonEditSMTP";
        radButtonEditSMTP.Size = new Size(100, 26);
        radButtonEditSMTP.TabIndex = 1;
        radButtonEditSMTP.Text = "Edit";
        radButtonEditSMTP.Click += radButtonEditSMTP_Click;
        // 
        // radButtonDeleteSMTP
        // 
        radButtonDeleteSMTP.Location = new Point(230, 10);
        radButtonDeleteSMTP.Name = "radButtonDeleteSMTP";
        radButtonDeleteSMTP.Size = new Size(100, 26);
        radButtonDeleteSMTP.TabIndex = 2;
        radButtonDeleteSMTP.Text = "Delete";
        radButtonDeleteSMTP.Click += radButtonDeleteSMTP_Click;
        // 
        // radButtonRefreshSMTPs
        // 
        radButtonRefreshSMTPs.Location = new Point(340, 10);
        radButtonRefreshSMTPs.Name = "radButtonRefreshSMTPs";
        radButtonRefreshSMTPs.Size = new Size(100, 26);
        radButtonRefreshSMTPs.TabIndex = 3;
        radButtonRefreshSMTPs.Text = "Refresh";
        radButtonRefreshSMTPs.Click += radButtonRefreshSMTPs_Click;
        // 
        // radListViewSMTPs
        // 
        listViewDetailColumn17.HeaderText = "Name";
        listViewDetailColumn18.HeaderText = "Type";
        listViewDetailColumn19.HeaderText = "From";
        listViewDetailColumn20.HeaderText = "From Name";
        listViewDetailColumn21.HeaderText = "Reply To";
        listViewDetailColumn22.HeaderText = "Total Sent";
        radListViewSMTPs.Columns.AddRange(new ListViewDetailColumn[] { listViewDetailColumn17, listViewDetailColumn18, listViewDetailColumn19, listViewDetailColumn20, listViewDetailColumn21, listViewDetailColumn22 });
        radListViewSMTPs.Location = new Point(10, 45);
        radListViewSMTPs.Name = "radListViewSMTPs";
        radListViewSMTPs.Size = new Size(955, 575);
        radListViewSMTPs.TabIndex = 4;
        radListViewSMTPs.ViewType = ListViewType.DetailsView;
        // 
        // DS_picAd
        // 
        DS_picAd.BorderStyle = BorderStyle.FixedSingle;
        DS_picAd.Cursor = Cursors.Hand;
        DS_picAd.Location = new Point(975, 45);
        DS_picAd.Name = "DS_picAd";
        DS_picAd.Size = new Size(165, 575);
        DS_picAd.SizeMode = PictureBoxSizeMode.Zoom;
        DS_picAd.TabStop = false;
        DS_picAd.Click += DS_picAd_Click;
        // 
        // TP_Lbl_Category
        // 
        TP_Lbl_Category.AutoSize = true;
        TP_Lbl_Category.Location = new Point(10, 14);
        TP_Lbl_Category.Name = "TP_Lbl_Category";
        TP_Lbl_Category.Size = new Size(60, 15);
        TP_Lbl_Category.Text = "Category";
        // 
        // TP_Combo_templateCategories
        // 
        TP_Combo_templateCategories.DropDownStyle = RadDropDownStyle.DropDownList;
        TP_Combo_templateCategories.Location = new Point(75, 10);
        TP_Combo_templateCategories.Name = "TP_Combo_templateCategories";
        TP_Combo_templateCategories.Size = new Size(200, 20);
        TP_Combo_templateCategories.TabIndex = 0;
        TP_Combo_templateCategories.SelectedIndexChanged += TP_Combo_templateCategories_SelectedIndexChanged;
        // 
        // TP_Btn_AddCategory
        // 
        TP_Btn_AddCategory.Location = new Point(10, 38);
        TP_Btn_AddCategory.Name = "TP_Btn_AddCategory";
        TP_Btn_AddCategory.Size = new Size(85, 26);
        TP_Btn_AddCategory.TabIndex = 1;
        TP_Btn_AddCategory.Text = "Add";
        TP_Btn_AddCategory.Click += TP_Btn_AddCategory_Click;
        // 
        // TP_Btn_RenameCategory
        // 
        TP_Btn_RenameCategory.Location = new Point(100, 38);
        TP_Btn_RenameCategory.Name = "TP_Btn_RenameCategory";
        TP_Btn_RenameCategory.Size = new Size(85, 26);
        TP_Btn_RenameCategory.TabIndex = 2;
        TP_Btn_RenameCategory.Text = "Rename";
        TP_Btn_RenameCategory.Click += TP_Btn_RenameCategory_Click;
        // 
        // TP_Btn_DeleteCategory
        // 
        TP_Btn_DeleteCategory.Location = new Point(190, 38);
        TP_Btn_DeleteCategory.Name = "TP_Btn_DeleteCategory";
        TP_Btn_DeleteCategory.Size = new Size(85, 26);
        TP_Btn_DeleteCategory.TabIndex = 3;
        TP_Btn_DeleteCategory.Text = "Delete";
        TP_Btn_DeleteCategory.Click += TP_Btn_DeleteCategory_Click;
        // 
        // TP_ListViewMain_TemplatesList
        // 
        columnHeader23.Text = "Templates";
        columnHeader23.Width = 240;
        TP_ListViewMain_TemplatesList.Columns.AddRange(new ColumnHeader[] { columnHeader23 });
        TP_ListViewMain_TemplatesList.FullRowSelect = true;
        TP_ListViewMain_TemplatesList.HideSelection = false;
        TP_ListViewMain_TemplatesList.Location = new Point(10, 72);
        TP_ListViewMain_TemplatesList.MultiSelect = false;
        TP_ListViewMain_TemplatesList.Name = "TP_ListViewMain_TemplatesList";
        TP_ListViewMain_TemplatesList.Size = new Size(265, 500);
        TP_ListViewMain_TemplatesList.TabIndex = 4;
        TP_ListViewMain_TemplatesList.View = View.Details;
        TP_ListViewMain_TemplatesList.SelectedIndexChanged += TP_ListViewMain_TemplatesList_SelectedIndexChanged;
        // 
        // TP_Btn_AddTemplate
        // 
        TP_Btn_AddTemplate.Location = new Point(10, 582);
        TP_Btn_AddTemplate.Name = "TP_Btn_AddTemplate";
        TP_Btn_AddTemplate.Size = new Size(85, 26);
        TP_Btn_AddTemplate.TabIndex = 5;
        TP_Btn_AddTemplate.Text = "Add";
        TP_Btn_AddTemplate.Click += BtnAddTemplate_Click;
        // 
        // TP_Btn_RenameTemplate
        // 
        TP_Btn_RenameTemplate.Location = new Point(100, 582);
        TP_Btn_RenameTemplate.Name = "TP_Btn_RenameTemplate";
        TP_Btn_RenameTemplate.Size = new Size(85, 26);
        TP_Btn_RenameTemplate.TabIndex = 6;
        TP_Btn_RenameTemplate.Text = "Rename";
        TP_Btn_RenameTemplate.Click += BtnEditTemplate_Click;
        // 
        // TP_Btn_DeleteTemplate
        // 
        TP_Btn_DeleteTemplate.Location = new Point(190, 582);
        TP_Btn_DeleteTemplate.Name = "TP_Btn_DeleteTemplate";
        TP_Btn_DeleteTemplate.Size = new Size(85, 26);
        TP_Btn_DeleteTemplate.TabIndex = 7;
        TP_Btn_DeleteTemplate.Text = "Delete";
        TP_Btn_DeleteTemplate.Click += BtnDeleteTemplate_Click;
        // 
        // TP_Lbl_Subject
        // 
        TP_Lbl_Subject.AutoSize = true;
        TP_Lbl_Subject.Location = new Point(290, 14);
        TP_Lbl_Subject.Name = "TP_Lbl_Subject";
        TP_Lbl_Subject.Size = new Size(50, 15);
        TP_Lbl_Subject.Text = "Subject";
        // 
        // TP_TxtBx_SubjectLine
        // 
        TP_TxtBx_SubjectLine.Location = new Point(345, 10);
        TP_TxtBx_SubjectLine.Name = "TP_TxtBx_SubjectLine";
        TP_TxtBx_SubjectLine.Size = new Size(585, 20);
        TP_TxtBx_SubjectLine.TabIndex = 8;
        TP_TxtBx_SubjectLine.TextChanged += TP_TxtBx_SubjectLine_TextChanged;
        // 
        // TP_WinEditor_TemplateEditor
        // 
        TP_WinEditor_TemplateEditor.Location = new Point(290, 40);
        TP_WinEditor_TemplateEditor.Name = "TP_WinEditor_TemplateEditor";
        TP_WinEditor_TemplateEditor.Size = new Size(660, 570);
        TP_WinEditor_TemplateEditor.TabIndex = 9;
        TP_WinEditor_TemplateEditor.HtmlChanged += TP_WinEditor_TemplateEditor_HtmlChanged;
        // 
        // TP_picAd
        // 
        TP_picAd.BorderStyle = BorderStyle.FixedSingle;
        TP_picAd.Cursor = Cursors.Hand;
        TP_picAd.Location = new Point(960, 10);
        TP_picAd.Name = "TP_picAd";
        TP_picAd.Size = new Size(180, 600);
        TP_picAd.SizeMode = PictureBoxSizeMode.Zoom;
        TP_picAd.TabStop = false;
        TP_picAd.Click += TP_picAd_Click;
        // 
        // LOG_Btn_LoadCampaings
        // 
        LOG_Btn_LoadCampaings.Location = new Point(10, 10);
        LOG_Btn_LoadCampaings.Name = "LOG_Btn_LoadCampaings";
        LOG_Btn_LoadCampaings.Size = new Size(110, 26);
        LOG_Btn_LoadCampaings.TabIndex = 0;
        LOG_Btn_LoadCampaings.Text = "Load Archive";
        LOG_Btn_LoadCampaings.Click += LOG_Btn_LoadCampaings_Click;
        // 
        // LOG_Btn_DeleteCampaign
        // 
        LOG_Btn_DeleteCampaign.Location = new Point(130, 10);
        LOG_Btn_DeleteCampaign.Name = "LOG_Btn_DeleteCampaign";
        LOG_Btn_DeleteCampaign.Size = new Size(100, 26);
        LOG_Btn_DeleteCampaign.TabIndex = 1;
        LOG_Btn_DeleteCampaign.Text = "Delete";
        LOG_Btn_DeleteCampaign.Click += LOG_Btn_DeleteCampaign_Click;
        // 
        // LOG_Btn_ClearLogs
        // 
        LOG_Btn_ClearLogs.Location = new Point(240, 10);
        LOG_Btn_ClearLogs.Name = "LOG_Btn_ClearLogs";
        LOG_Btn_ClearLogs.Size = new Size(100, 26);
        LOG_Btn_ClearLogs.TabIndex = 2;
        LOG_Btn_ClearLogs.Text = "Clear All";
        LOG_Btn_ClearLogs.Click += LOG_Btn_ClearLogs_Click;
        // 
        // LOG_Btn_CreateListFromUnDelivered
        // 
        LOG_Btn_CreateListFromUnDelivered.Location = new Point(350, 10);
        LOG_Btn_CreateListFromUnDelivered.Name = "LOG_Btn_CreateListFromUnDelivered";
        LOG_Btn_CreateListFromUnDelivered.Size = new Size(160, 26);
        LOG_Btn_CreateListFromUnDelivered.TabIndex = 3;
        LOG_Btn_CreateListFromUnDelivered.Text = "List From Undelivered";
        LOG_Btn_CreateListFromUnDelivered.Click += LOG_Btn_CreateListFromUnDelivered_Click;
        // 
        // SL_picAd
        // 
        SL_picAd.BorderStyle = BorderStyle.FixedSingle;
        SL_picAd.Cursor = Cursors.Hand;
        SL_picAd.Location = new Point(560, 5);
        SL_picAd.Name = "SL_picAd";
        SL_picAd.Size = new Size(580, 34);
        SL_picAd.SizeMode = PictureBoxSizeMode.Zoom;
        SL_picAd.TabStop = false;
        SL_picAd.Click += SL_picAd_Click;
        // 
        // LOG_radGridView_CampaingsList
        // 
        LOG_radGridView_CampaingsList.Location = new Point(10, 45);
        LOG_radGridView_CampaingsList.Name = "LOG_radGridView_CampaingsList";
        LOG_radGridView_CampaingsList.ReadOnly = true;
        LOG_radGridView_CampaingsList.Size = new Size(300, 575);
        LOG_radGridView_CampaingsList.TabIndex = 4;
        LOG_radGridView_CampaingsList.Click += LOG_radGridView_CampaingsList_Click;
        // 
        // LOG_Lbl_Campaign
        // 
        LOG_Lbl_Campaign.AutoSize = true;
        LOG_Lbl_Campaign.Location = new Point(320, 48);
        LOG_Lbl_Campaign.Name = "LOG_Lbl_Campaign";
        LOG_Lbl_Campaign.Size = new Size(65, 15);
        LOG_Lbl_Campaign.Text = "Campaign:";
        // 
        // LOG_lbl_SelectedCampaign
        // 
        LOG_lbl_SelectedCampaign.Location = new Point(390, 48);
        LOG_lbl_SelectedCampaign.Name = "LOG_lbl_SelectedCampaign";
        LOG_lbl_SelectedCampaign.Size = new Size(300, 18);
        LOG_lbl_SelectedCampaign.TabIndex = 5;
        LOG_lbl_SelectedCampaign.Text = "-";
        // 
        // LOG_lbl_simulated
        // 
        LOG_lbl_simulated.Location = new Point(700, 48);
        LOG_lbl_simulated.Name = "LOG_lbl_simulated";
        LOG_lbl_simulated.Size = new Size(80, 18);
        LOG_lbl_simulated.TabIndex = 6;
        LOG_lbl_simulated.Text = "Simulated";
        LOG_lbl_simulated.Visible = false;
        // 
        // LOG_radlist_Logs
        // 
        LOG_radlist_Logs.Location = new Point(320, 70);
        LOG_radlist_Logs.Name = "LOG_radlist_Logs";
        LOG_radlist_Logs.Size = new Size(820, 200);
        LOG_radlist_Logs.TabIndex = 7;
        LOG_radlist_Logs.ViewType = ListViewType.DetailsView;
        // 
        // LOG_Lbl_Thread
        // 
        LOG_Lbl_Thread.AutoSize = true;
        LOG_Lbl_Thread.Location = new Point(320, 282);
        LOG_Lbl_Thread.Name = "LOG_Lbl_Thread";
        LOG_Lbl_Thread.Size = new Size(45, 15);
        LOG_Lbl_Thread.Text = "Thread";
        // 
        // LOG_dropDown_Threads
        // 
        LOG_dropDown_Threads.DropDownStyle = RadDropDownStyle.DropDownList;
        LOG_dropDown_Threads.Location = new Point(370, 278);
        LOG_dropDown_Threads.Name = "LOG_dropDown_Threads";
        LOG_dropDown_Threads.Size = new Size(150, 20);
        LOG_dropDown_Threads.TabIndex = 8;
        LOG_dropDown_Threads.SelectedIndexChanged += LOG_dropDown_Threads_SelectedIndexChanged;
        // 
        // LOG_Lbl_ThreadSent
        // 
        LOG_Lbl_ThreadSent.AutoSize = true;
        LOG_Lbl_ThreadSent.Location = new Point(540, 282);
        LOG_Lbl_ThreadSent.Name = "LOG_Lbl_ThreadSent";
        LOG_Lbl_ThreadSent.Size = new Size(35, 15);
        LOG_Lbl_ThreadSent.Text = "Sent:";
        // 
        // LOG_lbl_ThreadEmailsSent
        // 
        LOG_lbl_ThreadEmailsSent.Location = new Point(580, 282);
        LOG_lbl_ThreadEmailsSent.Name = "LOG_lbl_ThreadEmailsSent";
        LOG_lbl_ThreadEmailsSent.Size = new Size(100, 18);
        LOG_lbl_ThreadEmailsSent.TabIndex = 9;
        LOG_lbl_ThreadEmailsSent.Text = "-";
        // 
        // LOG_radListView_SendingLog
        // 
        LOG_radListView_SendingLog.Location = new Point(320, 305);
        LOG_radListView_SendingLog.Name = "LOG_radListView_SendingLog";
        LOG_radListView_SendingLog.Size = new Size(540, 315);
        LOG_radListView_SendingLog.TabIndex = 10;
        LOG_radListView_SendingLog.ViewType = ListViewType.DetailsView;
        // 
        // LOG_radListView_SentLog
        // 
        LOG_radListView_SentLog.Location = new Point(870, 305);
        LOG_radListView_SentLog.Name = "LOG_radListView_SentLog";
        LOG_radListView_SentLog.Size = new Size(270, 315);
        LOG_radListView_SentLog.TabIndex = 11;
        LOG_radListView_SentLog.ViewType = ListViewType.DetailsView;
        // 
        // ST_Grp_License
        // 
        ST_Grp_License.Controls.Add(ST_Lbl_Email);
        ST_Grp_License.Controls.Add(ST_Txt_Email);
        ST_Grp_License.Controls.Add(ST_Lbl_Key);
        ST_Grp_License.Controls.Add(ST_Txt_Key);
        ST_Grp_License.Controls.Add(ST_Btn_CheckLicense);
        ST_Grp_License.Controls.Add(ST_pic_Loading);
        ST_Grp_License.Controls.Add(ST_Lbl_LicenseStatus);
        ST_Grp_License.Controls.Add(ST_Txt_LicenseStatus);
        ST_Grp_License.Controls.Add(ST_linkGetLicenseAccount);
        ST_Grp_License.HeaderText = "License";
        ST_Grp_License.Location = new Point(10, 10);
        ST_Grp_License.Name = "ST_Grp_License";
        ST_Grp_License.Size = new Size(360, 200);
        ST_Grp_License.TabIndex = 0;
        ST_Grp_License.Text = "License";
        // 
        // ST_Lbl_Email
        // 
        ST_Lbl_Email.AutoSize = true;
        ST_Lbl_Email.Location = new Point(10, 28);
        ST_Lbl_Email.Name = "ST_Lbl_Email";
        ST_Lbl_Email.Size = new Size(45, 15);
        ST_Lbl_Email.Text = "Email";
        // 
        // ST_Txt_Email
        // 
        ST_Txt_Email.Location = new Point(80, 25);
        ST_Txt_Email.Name = "ST_Txt_Email";
        ST_Txt_Email.Size = new Size(265, 20);
        ST_Txt_Email.TabIndex = 0;
        // 
        // ST_Lbl_Key
        // 
        ST_Lbl_Key.AutoSize = true;
        ST_Lbl_Key.Location = new Point(10, 58);
        ST_Lbl_Key.Name = "ST_Lbl_Key";
        ST_Lbl_Key.Size = new Size(45, 15);
        ST_Lbl_Key.Text = "Key";
        // 
        // ST_Txt_Key
        // 
        ST_Txt_Key.Location = new Point(80, 55);
        ST_Txt_Key.Name = "ST_Txt_Key";
        ST_Txt_Key.Size = new Size(265, 20);
        ST_Txt_Key.TabIndex = 1;
        // 
        // ST_Btn_CheckLicense
        // 
        ST_Btn_CheckLicense.Location = new Point(80, 85);
        ST_Btn_CheckLicense.Name = "ST_Btn_CheckLicense";
        ST_Btn_CheckLicense.Size = new Size(130, 26);
        ST_Btn_CheckLicense.TabIndex = 2;
        ST_Btn_CheckLicense.Text = "Check License";
        ST_Btn_CheckLicense.Click += ST_Btn_CheckLicense_Click;
        // 
        // ST_pic_Loading
        // 
        ST_pic_Loading.Location = new Point(216, 85);
        ST_pic_Loading.Name = "ST_pic_Loading";
        ST_pic_Loading.Size = new Size(26, 26);
        ST_pic_Loading.SizeMode = PictureBoxSizeMode.Zoom;
        ST_pic_Loading.TabStop = false;
        ST_pic_Loading.Visible = false;
        // 
        // ST_Lbl_LicenseStatus
        // 
        ST_Lbl_LicenseStatus.AutoSize = true;
        ST_Lbl_LicenseStatus.Location = new Point(10, 122);
        ST_Lbl_LicenseStatus.Name = "ST_Lbl_LicenseStatus";
        ST_Lbl_LicenseStatus.Size = new Size(45, 15);
        ST_Lbl_LicenseStatus.Text = "Status";
        // 
        // ST_Txt_LicenseStatus
        // 
        ST_Txt_LicenseStatus.Location = new Point(80, 119);
        ST_Txt_LicenseStatus.Name = "ST_Txt_LicenseStatus";
        ST_Txt_LicenseStatus.ReadOnly = true;
        ST_Txt_LicenseStatus.Size = new Size(265, 20);
        ST_Txt_LicenseStatus.TabIndex = 3;
        // 
        // ST_linkGetLicenseAccount
        // 
        ST_linkGetLicenseAccount.AutoSize = true;
        ST_linkGetLicenseAccount.Location = new Point(80, 155);
        ST_linkGetLicenseAccount.Name = "ST_linkGetLicenseAccount";
        ST_linkGetLicenseAccount.Size = new Size(130, 15);
        ST_linkGetLicenseAccount.TabIndex = 4;
        ST_linkGetLicenseAccount.TabStop = true;
        ST_linkGetLicenseAccount.Text = "Get a license account";
        ST_linkGetLicenseAccount.LinkClicked += ST_linkGetLicenseAccount_LinkClicked;
        // 
        // ST_Grp_Application
        // 
        ST_Grp_Application.Controls.Add(ST_Checkbox_ToTray);
        ST_Grp_Application.Controls.Add(ST_CheckBox_HandleUnSubscribes);
        ST_Grp_Application.Controls.Add(ST_BtnHandleUnsubs);
        ST_Grp_Application.Controls.Add(ST_Pic_UnSubHandle);
        ST_Grp_Application.Controls.Add(ST_progressUnSubs);
        ST_Grp_Application.HeaderText = "Application";
        ST_Grp_Application.Location = new Point(380, 10);
        ST_Grp_Application.Name = "ST_Grp_Application";
        ST_Grp_Application.Size = new Size(370, 200);
        ST_Grp_Application.TabIndex = 1;
        ST_Grp_Application.Text = "Application";
        // 
        // ST_Checkbox_ToTray
        // 
        ST_Checkbox_ToTray.Location = new Point(10, 28);
        ST_Checkbox_ToTray.Name = "ST_Checkbox_ToTray";
        ST_Checkbox_ToTray.Size = new Size(300, 18);
        ST_Checkbox_ToTray.TabIndex = 0;
        ST_Checkbox_ToTray.Text = "Minimize to tray";
        ST_Checkbox_ToTray.ToggleStateChanged += ST_Checkbox_ToTray_ToggleStateChanged;
        // 
        // ST_CheckBox_HandleUnSubscribes
        // 
        ST_CheckBox_HandleUnSubscribes.Location = new Point(10, 53);
        ST_CheckBox_HandleUnSubscribes.Name = "ST_CheckBox_HandleUnSubscribes";
        ST_CheckBox_HandleUnSubscribes.Size = new Size(300, 18);
        ST_CheckBox_HandleUnSubscribes.TabIndex = 1;
        ST_CheckBox_HandleUnSubscribes.Text = "Sync unsubscribers on start-up";
        ST_CheckBox_HandleUnSubscribes.ToggleStateChanged += ST_CheckBox_HandleUnSubscribes_ToggleStateChanged;
        // 
        // ST_BtnHandleUnsubs
        // 
        ST_BtnHandleUnsubs.Location = new Point(10, 83);
        ST_BtnHandleUnsubs.Name = "ST_BtnHandleUnsubs";
        ST_BtnHandleUnsubs.Size = new Size(150, 26);
        ST_BtnHandleUnsubs.TabIndex = 2;
        ST_BtnHandleUnsubs.Text = "Sync Unsubscribers";
        ST_BtnHandleUnsubs.Click += ST_BtnHandleUnsubs_Click;
        // 
        // ST_Pic_UnSubHandle
        // 
        ST_Pic_UnSubHandle.Location = new Point(166, 83);
        ST_Pic_UnSubHandle.Name = "ST_Pic_UnSubHandle";
        ST_Pic_UnSubHandle.Size = new Size(26, 26);
        ST_Pic_UnSubHandle.SizeMode = PictureBoxSizeMode.Zoom;
        ST_Pic_UnSubHandle.TabStop = false;
        ST_Pic_UnSubHandle.Visible = false;
        // 
        // ST_progressUnSubs
        // 
        ST_progressUnSubs.Location = new Point(10, 118);
        ST_progressUnSubs.Name = "ST_progressUnSubs";
        ST_progressUnSubs.Size = new Size(340, 20);
        ST_progressUnSubs.TabIndex = 3;
        ST_progressUnSubs.Visible = false;
        // 
        // ST_Grp_ListManager
        // 
        ST_Grp_ListManager.Controls.Add(ST_CheckBox_LoadContactsAutomatically);
        ST_Grp_ListManager.Controls.Add(ST_CheckBox_LoadContactsAutomaticallyAfterContactModify);
        ST_Grp_ListManager.HeaderText = "Lists";
        ST_Grp_ListManager.Location = new Point(760, 10);
        ST_Grp_ListManager.Name = "ST_Grp_ListManager";
        ST_Grp_ListManager.Size = new Size(380, 200);
        ST_Grp_ListManager.TabIndex = 2;
        ST_Grp_ListManager.Text = "Lists";
        // 
        // ST_CheckBox_LoadContactsAutomatically
        // 
        ST_CheckBox_LoadContactsAutomatically.Location = new Point(10, 28);
        ST_CheckBox_LoadContactsAutomatically.Name = "ST_CheckBox_LoadContactsAutomatically";
        ST_CheckBox_LoadContactsAutomatically.Size = new Size(350, 18);
        ST_CheckBox_LoadContactsAutomatically.TabIndex = 0;
        ST_CheckBox_LoadContactsAutomatically.Text = "Load contacts when a list is selected";
        ST_CheckBox_LoadContactsAutomatically.ToggleStateChanged += ST_CheckBox_LoadContactsAutomatically_ToggleStateChanged;
        // 
        // ST_CheckBox_LoadContactsAutomaticallyAfterContactModify
        // 
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Location = new Point(10, 53);
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Name = "ST_CheckBox_LoadContactsAutomaticallyAfterContactModify";
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Size = new Size(350, 18);
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.TabIndex = 1;
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.Text = "Reload contacts after changes";
        ST_CheckBox_LoadContactsAutomaticallyAfterContactModify.ToggleStateChanged += ST_CheckBox_LoadContactsAutomaticallyAfterContactModify_ToggleStateChanged;
        // 
        // ST_Grp_MultiThread
        // 
        ST_Grp_MultiThread.Controls.Add(ST_TrackBar_PerBatch);
        ST_Grp_MultiThread.Controls.Add(ST_Lbl_PerBatch);
        ST_Grp_MultiThread.HeaderText = "Threads per campaign";
        ST_Grp_MultiThread.Location = new Point(10, 220);
        ST_Grp_MultiThread.Name = "ST_Grp_MultiThread";
        ST_Grp_MultiThread.Size = new Size(360, 120);
        ST_Grp_MultiThread.TabIndex = 3;
        ST_Grp_MultiThread.Text = "Threads per campaign";
        // 
        // ST_TrackBar_PerBatch
        // 
        ST_TrackBar_PerBatch.Location = new Point(10, 30);
        ST_TrackBar_PerBatch.Maximum = 10F;
        ST_TrackBar_PerBatch.Minimum = 1F;
        ST_TrackBar_PerBatch.Name = "ST_TrackBar_PerBatch";
        ST_TrackBar_PerBatch.Size = new Size(280, 40);
        ST_TrackBar_PerBatch.TabIndex = 0;
        ST_TrackBar_PerBatch.ValueChanged += ST_TrackBar_PerBatch_ValueChanged;
        // 
        // ST_Lbl_PerBatch
        // 
        ST_Lbl_PerBatch.Location = new Point(300, 40);
        ST_Lbl_PerBatch.Name = "ST_Lbl_PerBatch";
        ST_Lbl_PerBatch.Size = new Size(45, 18);
        ST_Lbl_PerBatch.TabIndex = 1;
        ST_Lbl_PerBatch.Text = "1";
        // 
        // ST_Grp_Advanced
        // 
        ST_Grp_Advanced.Controls.Add(ST_CheckBox_EnableOpenTracking);
        ST_Grp_Advanced.Controls.Add(ST_Lbl_TrackingDomain);
        ST_Grp_Advanced.Controls.Add(ST_txt_trackingDomain);
        ST_Grp_Advanced.Controls.Add(ST_CheckBox_TrackingDomainHTTPS);
        ST_Grp_Advanced.Controls.Add(ST_Btn_verifyTrackingDomain);
        ST_Grp_Advanced.Controls.Add(ST_btn_useDefaultTrackingDomain);
        ST_Grp_Advanced.Controls.Add(ST_picLoadingVerifyDomain);
        ST_Grp_Advanced.Controls.Add(ST_lbl_trackingDomainVerified);
        ST_Grp_Advanced.HeaderText = "Tracking";
        ST_Grp_Advanced.Location = new Point(380, 220);
        ST_Grp_Advanced.Name = "ST_Grp_Advanced";
        ST_Grp_Advanced.Size = new Size(760, 120);
        ST_Grp_Advanced.TabIndex = 4;
        ST_Grp_Advanced.Text = "Tracking";
        // 
        // ST_CheckBox_EnableOpenTracking
        // 
        ST_CheckBox_EnableOpenTracking.Location = new Point(10, 28);
        ST_CheckBox_EnableOpenTracking.Name = "ST_CheckBox_EnableOpenTracking";
        ST_CheckBox_EnableOpenTracking.Size = new Size(200, 18);
        ST_CheckBox_EnableOpenTracking.TabIndex = 0;
        ST_CheckBox_EnableOpenTracking.Text = "Open tracking";
        ST_CheckBox_EnableOpenTracking.ToggleStateChanged += ST_CheckBox_EnableOpenTracking_ToggleStateChanged;
        // 
        // ST_Lbl_TrackingDomain
        // 
        ST_Lbl_TrackingDomain.AutoSize = true;
        ST_Lbl_TrackingDomain.Location = new Point(10, 58);
        ST_Lbl_TrackingDomain.Name = "ST_Lbl_TrackingDomain";
        ST_Lbl_TrackingDomain.Size = new Size(50, 15);
        ST_Lbl_TrackingDomain.Text = "Domain";
        // 
        // ST_txt_trackingDomain
        // 
        ST_txt_trackingDomain.Location = new Point(70, 55);
        ST_txt_trackingDomain.Name = "ST_txt_trackingDomain";
        ST_txt_trackingDomain.Size = new Size(300, 20);
        ST_txt_trackingDomain.TabIndex = 1;
        // 
        // ST_CheckBox_TrackingDomainHTTPS
        // 
        ST_CheckBox_TrackingDomainHTTPS.Location = new Point(380, 56);
        ST_CheckBox_TrackingDomainHTTPS.Name = "ST_CheckBox_TrackingDomainHTTPS";
        ST_CheckBox_TrackingDomainHTTPS.Size = new Size(80, 18);
        ST_CheckBox_TrackingDomainHTTPS.TabIndex = 2;
        ST_CheckBox_TrackingDomainHTTPS.Text = "HTTPS";
        // 
        // ST_Btn_verifyTrackingDomain
        // 
        ST_Btn_verifyTrackingDomain.Location = new Point(470, 52);
        ST_Btn_verifyTrackingDomain.Name = "ST_Btn_verifyTrackingDomain";
        ST_Btn_verifyTrackingDomain.Size = new Size(90, 26);
        ST_Btn_verifyTrackingDomain.TabIndex = 3;
        ST_Btn_verifyTrackingDomain.Text = "Verify";
        ST_Btn_verifyTrackingDomain.Click += ST_Btn_verifyTrackingDomain_Click;
        // 
        // ST_btn_useDefaultTrackingDomain
        // 
        ST_btn_useDefaultTrackingDomain.Location = new Point(570, 52);
        ST_btn_useDefaultTrackingDomain.Name = "ST_btn_useDefaultTrackingDomain";
        ST_btn_useDefaultTrackingDomain.Size = new Size(100, 26);
        ST_btn_useDefaultTrackingDomain.TabIndex = 4;
        ST_btn_useDefaultTrackingDomain.Text = "Use Default";
        ST_btn_useDefaultTrackingDomain.Click += ST_btn_useDefaultTrackingDomain_Click;
        // 
        // ST_picLoadingVerifyDomain
        // 
        ST_picLoadingVerifyDomain.Location = new Point(70, 84);
        ST_picLoadingVerifyDomain.Name = "ST_picLoadingVerifyDomain";
        ST_picLoadingVerifyDomain.Size = new Size(26, 26);
        ST_picLoadingVerifyDomain.SizeMode = PictureBoxSizeMode.Zoom;
        ST_picLoadingVerifyDomain.TabStop = false;
        ST_picLoadingVerifyDomain.Visible = false;
        // 
        // ST_lbl_trackingDomainVerified
        // 
        ST_lbl_trackingDomainVerified.Location = new Point(102, 88);
        ST_lbl_trackingDomainVerified.Name = "ST_lbl_trackingDomainVerified";
        ST_lbl_trackingDomainVerified.Size = new Size(80, 18);
        ST_lbl_trackingDomainVerified.TabIndex = 5;
        ST_lbl_trackingDomainVerified.Text = "Verified";
        ST_lbl_trackingDomainVerified.Visible = false;
        // 
        // ST_Grp_Help
        // 
        ST_Grp_Help.Controls.Add(ST_btn_Tutorials);
        ST_Grp_Help.Controls.Add(ST_BtnSuggestFeature);
        ST_Grp_Help.Controls.Add(ST_Btn_GetSupport);
        ST_Grp_Help.Controls.Add(ST_BtnMoreFreeTools);
        ST_Grp_Help.Controls.Add(ST_Donate);
        ST_Grp_Help.HeaderText = "Help";
        ST_Grp_Help.Location = new Point(10, 350);
        ST_Grp_Help.Name = "ST_Grp_Help";
        ST_Grp_Help.Size = new Size(1130, 70);
        ST_Grp_Help.TabIndex = 5;
        ST_Grp_Help.Text = "Help";
        // 
        // ST_btn_Tutorials
        // 
        ST_btn_Tutorials.Location = new Point(10, 28);
        ST_btn_Tutorials.Name = "ST_btn_Tutorials";
        ST_btn_Tutorials.Size = new Size(120, 26);
        ST_btn_Tutorials.TabIndex = 0;
        ST_btn_Tutorials.Text = "Tutorials";
        ST_btn_Tutorials.Click += ST_btn_Tutorials_Click;
        // 
        // ST_BtnSuggestFeature
        // 
        ST_BtnSuggestFeature.Location = new Point(140, 28);
        ST_BtnSuggestFeature.Name = "ST_BtnSuggestFeature";
        ST_BtnSuggestFeature.Size = new Size(120, 26);
        ST_BtnSuggestFeature.TabIndex = 1;
        ST_BtnSuggestFeature.Text = "Suggest a Feature";
        ST_BtnSuggestFeature.Click += ST_BtnSuggestFeature_Click;
        // 
        // ST_Btn_GetSupport
        // 
        ST_Btn_GetSupport.Location = new Point(270, 28);
        ST_Btn_GetSupport.Name = "ST_Btn_GetSupport";
        ST_Btn_GetSupport.Size = new Size(120, 26);
        ST_Btn_GetSupport.TabIndex = 2;
        ST_Btn_GetSupport.Text = "Get Support";
        ST_Btn_GetSupport.Click += ST_Btn_GetSupport_Click;
        // 
        // ST_BtnMoreFreeTools
        // 
        ST_BtnMoreFreeTools.Location = new Point(400, 28);
        ST_BtnMoreFreeTools.Name = "ST_BtnMoreFreeTools";
        ST_BtnMoreFreeTools.Size = new Size(120, 26);
        ST_BtnMoreFreeTools.TabIndex = 3;
        ST_BtnMoreFreeTools.Text = "More Tools";
        ST_BtnMoreFreeTools.Click += ST_BtnMoreFreeTools_Click;
        // 
        // ST_Donate
        // 
        ST_Donate.Location = new Point(530, 28);
        ST_Donate.Name = "ST_Donate";
        ST_Donate.Size = new Size(120, 26);
        ST_Donate.TabIndex = 4;
        ST_Donate.Text = "Donate";
        ST_Donate.Click += ST_Donate_Click;
        // 
        // TR_Btn_LoadCampaigns
        // 
        TR_Btn_LoadCampaigns.Location = new Point(10, 10);
        TR_Btn_LoadCampaigns.Name = "TR_Btn_LoadCampaigns";
        TR_Btn_LoadCampaigns.Size = new Size(130, 26);
        TR_Btn_LoadCampaigns.TabIndex = 0;
        TR_Btn_LoadCampaigns.Text = "Load Campaigns";
        TR_Btn_LoadCampaigns.Click += TR_Btn_LoadCampaigns_Click;
        // 
        // TR_BtnRefresh
        // 
        TR_BtnRefresh.Location = new Point(150, 10);
        TR_BtnRefresh.Name = "TR_BtnRefresh";
        TR_BtnRefresh.Size = new Size(100, 26);
        TR_BtnRefresh.TabIndex = 1;
        TR_BtnRefresh.Text = "Refresh";
        TR_BtnRefresh.Click += TR_BtnRefresh_Click;
        // 
        // TR_pic_Loading
        // 
        TR_pic_Loading.Location = new Point(260, 10);
        TR_pic_Loading.Name = "TR_pic_Loading";
        TR_pic_Loading.Size = new Size(26, 26);
        TR_pic_Loading.SizeMode = PictureBoxSizeMode.Zoom;
        TR_pic_Loading.TabStop = false;
        TR_pic_Loading.Visible = false;
        // 
        // TR_ProgressBar
        // 
        TR_ProgressBar.Location = new Point(295, 12);
        TR_ProgressBar.Name = "TR_ProgressBar";
        TR_ProgressBar.Size = new Size(300, 22);
        TR_ProgressBar.TabIndex = 2;
        TR_ProgressBar.Visible = false;
        // 
        // TR_radGridView_CampaingsList
        // 
        TR_radGridView_CampaingsList.Location = new Point(10, 45);
        TR_radGridView_CampaingsList.Name = "TR_radGridView_CampaingsList";
        TR_radGridView_CampaingsList.ReadOnly = true;
        TR_radGridView_CampaingsList.Size = new Size(300, 575);
        TR_radGridView_CampaingsList.TabIndex = 3;
        // 
        // TR_Lbl_OpenRate
        // 
        TR_Lbl_OpenRate.AutoSize = true;
        TR_Lbl_OpenRate.Location = new Point(330, 48);
        TR_Lbl_OpenRate.Name = "TR_Lbl_OpenRate";
        TR_Lbl_OpenRate.Size = new Size(120, 15);
        TR_Lbl_OpenRate.Text = "Open rate (%)";
        // 
        // TR_GaugeOpenRate
        // 
        TR_GaugeOpenRate.Location = new Point(330, 70);
        TR_GaugeOpenRate.Name = "TR_GaugeOpenRate";
        TR_GaugeOpenRate.Size = new Size(200, 200);
        TR_GaugeOpenRate.TabIndex = 4;
        // 
        // TR_Lbl_SentRate
        // 
        TR_Lbl_SentRate.AutoSize = true;
        TR_Lbl_SentRate.Location = new Point(550, 48);
        TR_Lbl_SentRate.Name = "TR_Lbl_SentRate";
        TR_Lbl_SentRate.Size = new Size(120, 15);
        TR_Lbl_SentRate.Text = "Sent (%)";
        // 
        // TR_GaugeSentRate
        // 
        TR_GaugeSentRate.Location = new Point(550, 70);
        TR_GaugeSentRate.Name = "TR_GaugeSentRate";
        TR_GaugeSentRate.Size = new Size(200, 200);
        TR_GaugeSentRate.TabIndex = 5;
        // 
        // TR_Lbl_UnSubs
        // 
        TR_Lbl_UnSubs.AutoSize = true;
        TR_Lbl_UnSubs.Location = new Point(770, 48);
        TR_Lbl_UnSubs.Name = "TR_Lbl_UnSubs";
        TR_Lbl_UnSubs.Size = new Size(120, 15);
        TR_Lbl_UnSubs.Text = "Unsubscribes (%)";
        // 
        // TR_GaugeUnSubs
        // 
        TR_GaugeUnSubs.Location = new Point(770, 70);
        TR_GaugeUnSubs.Name = "TR_GaugeUnSubs";
        TR_GaugeUnSubs.Size = new Size(200, 200);
        TR_GaugeUnSubs.TabIndex = 6;
        // 
        // TR_PicAd
        // 
        TR_PicAd.BorderStyle = BorderStyle.FixedSingle;
        TR_PicAd.Cursor = Cursors.Hand;
        TR_PicAd.Location = new Point(990, 45);
        TR_PicAd.Name = "TR_PicAd";
        TR_PicAd.Size = new Size(150, 575);
        TR_PicAd.SizeMode = PictureBoxSizeMode.Zoom;
        TR_PicAd.TabStop = false;
        TR_PicAd.Click += TR_PicAd_Click;
        // 
        // radStatusStrip1
        // 
        radStatusStrip1.Items.Add(StatusLabelElementLoading);
        radStatusStrip1.Items.Add(Main_labelStatusLoadingGif);
        radStatusStrip1.Items.Add(Main_Lbl_UpdateAvailable);
        radStatusStrip1.Items.Add(MainBtnUpdate);
        radStatusStrip1.Items.Add(Main_Label_CampaingsActive);
        radStatusStrip1.Items.Add(StatusLabelElementHandleUnSubs);
        radStatusStrip1.AutoSize = false;
        radStatusStrip1.Dock = DockStyle.Bottom;
        radStatusStrip1.Location = new Point(0, 696);
        radStatusStrip1.Name = "radStatusStrip1";
        radStatusStrip1.Size = new Size(1160, 24);
        radStatusStrip1.TabIndex = 1;
        // 
        // StatusLabelElementLoading
        // 
        StatusLabelElementLoading.Name = "StatusLabelElementLoading";
        StatusLabelElementLoading.Text = "Loading...";
        // 
        // Main_labelStatusLoadingGif
        // 
        Main_labelStatusLoadingGif.Name = "Main_labelStatusLoadingGif";
        Main_labelStatusLoadingGif.Text = "...";
        // 
        // Main_Lbl_UpdateAvailable
        // 
        Main_Lbl_UpdateAvailable.Name = "Main_Lbl_UpdateAvailable";
        Main_Lbl_UpdateAvailable.Text = "Update available";
        Main_Lbl_UpdateAvailable.Visibility = ElementVisibility.Collapsed;
        // 
        // MainBtnUpdate
        // 
        MainBtnUpdate.Name = "MainBtnUpdate";
        MainBtnUpdate.Text = "Update";
        MainBtnUpdate.Visibility = ElementVisibility.Collapsed;
        MainBtnUpdate.Click += MainBtnUpdate_Click;
        // 
        // Main_Label_CampaingsActive
        // 
        Main_Label_CampaingsActive.Name = "Main_Label_CampaingsActive";
        Main_Label_CampaingsActive.Text = "Campaigns running";
        Main_Label_CampaingsActive.Visibility = ElementVisibility.Collapsed;
        // 
        // StatusLabelElementHandleUnSubs
        // 
        StatusLabelElementHandleUnSubs.Name = "StatusLabelElementHandleUnSubs";
        StatusLabelElementHandleUnSubs.Text = "Syncing unsubscribers...";
        StatusLabelElementHandleUnSubs.Visibility = ElementVisibility.Collapsed;
        // 
        // backgroundWorkerStartup
        // 
        backgroundWorkerStartup.DoWork += backgroundWorkerStartup_DoWork;
        backgroundWorkerStartup.RunWorkerCompleted += backgroundWorkerStartup_RunWorkerCompleted;
        // 
        // backgroundWorkerLicense
        // 
        backgroundWorkerLicense.DoWork += backgroundWorkerLicense_DoWork;
        backgroundWorkerLicense.RunWorkerCompleted += backgroundWorkerLicense_RunWorkerCompleted;
        // 
        // backgroundWorkerHandleSubscribes
        // 
        backgroundWorkerHandleSubscribes.DoWork += backgroundWorkerHandleSubscribes_DoWork;
        backgroundWorkerHandleSubscribes.RunWorkerCompleted += backgroundWorkerHandleSubscribes_RunWorkerCompleted;
        // 
        // CB_backgroundWorker_TestEmail
        // 
        CB_backgroundWorker_TestEmail.DoWork += CB_backgroundWorker_TestEmail_DoWork;
        CB_backgroundWorker_TestEmail.RunWorkerCompleted += CB_backgroundWorker_TestEmail_RunWorkerCompleted;
        // 
        // CB_backgroundWorker_CreateCampaign
        // 
        CB_backgroundWorker_CreateCampaign.DoWork += CB_backgroundWorker_CreateCampaign_DoWork;
        CB_backgroundWorker_CreateCampaign.RunWorkerCompleted += CB_backgroundWorker_CreateCampaign_RunWorkerCompleted;
        // 
        // CP_backgroundWorker_RunCampaign
        // 
        CP_backgroundWorker_RunCampaign.DoWork += CP_backgroundWorker_RunCampaign_DoWork;
        CP_backgroundWorker_RunCampaign.RunWorkerCompleted += CP_backgroundWorker_RunCampaign_RunWorkerCompleted;
        // 
        // CP_backgroundWorker_StopCampaign
        // 
        CP_backgroundWorker_StopCampaign.DoWork += CP_backgroundWorker_StopCampaign_DoWork;
        CP_backgroundWorker_StopCampaign.RunWorkerCompleted += CP_backgroundWorker_StopCampaign_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_LoadEmails
        // 
        LM_backgroundWorker_LoadEmails.DoWork += LM_backgroundWorker_LoadEmails_DoWork;
        LM_backgroundWorker_LoadEmails.RunWorkerCompleted += LM_backgroundWorker_LoadEmails_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_DeleteEmailLIst
        // 
        LM_backgroundWorker_DeleteEmailLIst.DoWork += LM_backgroundWorker_DeleteEmailLIst_DoWork;
        LM_backgroundWorker_DeleteEmailLIst.RunWorkerCompleted += LM_backgroundWorker_DeleteEmailLIst_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_ExportList
        // 
        LM_backgroundWorker_ExportList.DoWork += LM_backgroundWorker_ExportList_DoWork;
        LM_backgroundWorker_ExportList.RunWorkerCompleted += LM_backgroundWorker_ExportList_RunWorkerCompleted;
        // 
        // LM_backgroundWorkerRemoveDuplicates
        // 
        LM_backgroundWorkerRemoveDuplicates.DoWork += LM_backgroundWorkerRemoveDuplicates_DoWork;
        LM_backgroundWorkerRemoveDuplicates.RunWorkerCompleted += LM_backgroundWorkerRemoveDuplicates_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_DeleteEmails
        // 
        LM_backgroundWorker_DeleteEmails.DoWork += LM_backgroundWorker_DeleteEmails_DoWork;
        LM_backgroundWorker_DeleteEmails.RunWorkerCompleted += LM_backgroundWorker_DeleteEmails_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_Block
        // 
        LM_backgroundWorker_Block.DoWork += LM_backgroundWorker_Block_DoWork;
        LM_backgroundWorker_Block.RunWorkerCompleted += LM_backgroundWorker_Block_RunWorkerCompleted;
        // 
        // LM_backgroundWorker_ListFromContacts
        // 
        LM_backgroundWorker_ListFromContacts.DoWork += LM_backgroundWorker_ListFromContacts_DoWork;
        LM_backgroundWorker_ListFromContacts.RunWorkerCompleted += LM_backgroundWorker_ListFromContacts_RunWorkerCompleted;
        // 
        // TR_BackWorker_RefreshTracking
        // 
        TR_BackWorker_RefreshTracking.DoWork += TR_BackWorker_RefreshTracking_DoWork;
        TR_BackWorker_RefreshTracking.RunWorkerCompleted += TR_BackWorker_RefreshTracking_RunWorkerCompleted;
        // 
        // notifyIconTray
        // 
        notifyIconTray.Icon = SystemIcons.Application;
        notifyIconTray.Text = "Super Email Sender";
        notifyIconTray.DoubleClick += notifyIconTray_DoubleClick;
        // 
        // MainFrm
        // 
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(1160, 720);
        Controls.Add(radPageViewMain);
        Controls.Add(radStatusStrip1);
        Name = "MainFrm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Super Email Sender";
        Shown += MainFrm_Shown;
        Resize += MainFrm_Resize;
        ((ISupportInitialize)CB_picAd).EndInit();
        ((ISupportInitialize)CB_Numeric_TimePause).EndInit();
        ((ISupportInitialize)CB_PictureBox_Loading).EndInit();
        ((ISupportInitialize)CP_PicAd).EndInit();
        ((ISupportInitialize)LM_PicBx_Loading).EndInit();
        ((ISupportInitialize)LM_picAd).EndInit();
        ((ISupportInitialize)DS_picAd).EndInit();
        ((ISupportInitialize)TP_picAd).EndInit();
        ((ISupportInitialize)SL_picAd).EndInit();
        ((ISupportInitialize)ST_pic_Loading).EndInit();
        ((ISupportInitialize)ST_Pic_UnSubHandle).EndInit();
        ((ISupportInitialize)ST_picLoadingVerifyDomain).EndInit();
        ((ISupportInitialize)TR_pic_Loading).EndInit();
        ((ISupportInitialize)TR_PicAd).EndInit();
        ST_Grp_Help.ResumeLayout(false);
        ST_Grp_Help.PerformLayout();
        ST_Grp_Advanced.ResumeLayout(false);
        ST_Grp_Advanced.PerformLayout();
        ST_Grp_MultiThread.ResumeLayout(false);
        ST_Grp_MultiThread.PerformLayout();
        ST_Grp_ListManager.ResumeLayout(false);
        ST_Grp_ListManager.PerformLayout();
        ST_Grp_Application.ResumeLayout(false);
        ST_Grp_Application.PerformLayout();
        ST_Grp_License.ResumeLayout(false);
        ST_Grp_License.PerformLayout();
        LM_GroupBox_ContactManage.ResumeLayout(false);
        LM_GroupBox_ContactManage.PerformLayout();
        CP_Panel_Loading.ResumeLayout(false);
        CP_Panel_Loading.PerformLayout();
        CB_groupBoxHeaders.ResumeLayout(false);
        CB_groupBoxHeaders.PerformLayout();
        radPageViewPageTR.ResumeLayout(false);
        radPageViewPageTR.PerformLayout();
        radPageViewPageST.ResumeLayout(false);
        radPageViewPageST.PerformLayout();
        radPageViewPageSL.ResumeLayout(false);
        radPageViewPageSL.PerformLayout();
        radPageViewPageTP.ResumeLayout(false);
        radPageViewPageTP.PerformLayout();
        radPageViewPageDS.ResumeLayout(false);
        radPageViewPageDS.PerformLayout();
        radPageViewPageLM.ResumeLayout(false);
        radPageViewPageLM.PerformLayout();
        radPageViewPageCP.ResumeLayout(false);
        radPageViewPageCP.PerformLayout();
        radPageViewPageCB.ResumeLayout(false);
        radPageViewPageCB.PerformLayout();
        radPageViewMain.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
