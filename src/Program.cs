/*
 * Encrypts the application's per-user settings sections with the Windows data protection provider,
 * then registers handlers that write unhandled exceptions to the error log, and only then runs the
 * main window on an STA thread.
 */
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
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // The application's own settings group; the first group may be one the framework declares.
            ConfigurationSectionGroup userSettingsGroup = config.SectionGroups["userSettings"];
            // Without a userSettings group nothing is encrypted, but the configuration is still
            // saved.
            if (userSettingsGroup != null)
            {
                foreach (ConfigurationSection section in userSettingsGroup.Sections)
                {
                    // Already protected sections are skipped, so only sections still in plain text
                    // get encrypted.
                    if (!(section.SectionInformation.IsProtected))
                    {
                        section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    }
                }

            }
            config.Save();


            // Registered before Application.Run so that exceptions on the UI thread are logged and
            // the application keeps running.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainFrm());
        }


        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DB.DbWrapperErrorLog errorLog = new DB.DbWrapperErrorLog();
            errorLog.RecordErrorLogRecord("MAIN001", e.Exception.Message);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DB.DbWrapperErrorLog errorLog = new DB.DbWrapperErrorLog();
            // ExceptionObject need not be an Exception; the message is then logged as null.
            errorLog.RecordErrorLogRecord("MAIN002", (e.ExceptionObject as Exception)?.Message);
        }
    }
}
