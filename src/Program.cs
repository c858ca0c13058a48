using System;
using System.Configuration;
using System.Windows.Forms;
using System.Threading;

namespace SuperEmailSender
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Модуль Config
            Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // The application's own settings group; the first group may be one the framework declares.
            ConfigurationSectionGroup objConfigGroup1 = objConfig.SectionGroups["userSettings"];
            if (objConfigGroup1 != null)
            {
                foreach (ConfigurationSection z in objConfigGroup1.Sections)
                {
                    if (!(z.SectionInformation.IsProtected))
                    {
                        // DPAPI encryption ties the section to this Windows user. Sections that
                        // are already protected are skipped so they are not encrypted twice.
                        z.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    }
                }

            }
            objConfig.Save();


            // These are registered before the main form is built, so errors in its constructor are
            // logged. Failures in the config step above are not.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainFrm());
        }


        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DB.DbWrapperErrorLog ZZZerrorLog = new DB.DbWrapperErrorLog();
            ZZZerrorLog.RecordErrorLogRecord("MAIN001", e.Exception.Message);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DB.DbWrapperErrorLog ZZZerrorLog = new DB.DbWrapperErrorLog();
            // ExceptionObject need not be an Exception, in which case a null message is recorded.
            ZZZerrorLog.RecordErrorLogRecord("MAIN002", (e.ExceptionObject as Exception)?.Message);
        }
    }
}
