using System.Windows.Forms;
using System.Windows;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using global::SuperEmailSender.BL.DEBUG;
using global::SuperEmailSender.BL.WARMUP;
using global::SuperEmailSender.Properties;



namespace SuperEmailSender
{
	public partial class MainFrm : RadForm
	{
	}
}
