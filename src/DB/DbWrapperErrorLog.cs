/*
 * Writes error entries with a code, a message, a timestamp and the running product version to the
 * "errorLog" collection of one LiteDB file. Each instance opens that file in its constructor and
 * uses the same LiteDatabase for all later calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LiteDB;

#pragma warning disable 1591

namespace SuperEmailSender.DB
{
    internal class DbWrapperErrorLog
    {
        private readonly LiteDatabase _errorsDatabase;

        public DbWrapperErrorLog()
        {
            var dataBasePath = Application.StartupPath + @"\data\errorLog_data.db";
            // Opening here means construction throws if the file cannot be opened, unlike
            // RecordErrorLogRecord, which swallows its own failures.
            _errorsDatabase = new LiteDatabase("Filename=" + dataBasePath + ";Connection=shared");
        }

        public void RecordErrorLogRecord(string errorCode, string errorMessage)
        {
            // Any failure is swallowed, so logging from inside another method's catch block never
            // raises a second exception.
            try
            {
                var errorsCollection = _errorsDatabase.GetCollection<ErrorLogRecord>("errorLog");

                var record = new ErrorLogRecord
                {
                    ErrorCode = errorCode,
                    ErrorMessage = errorMessage,
                    DateRecorded = DateTime.Now,
                    AppVersion = Application.ProductVersion
                };

                errorsCollection.Insert(record);
            }
            catch
            {
                //ignore
            }
        }

        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class ErrorLogRecord
        {
            public int Id { get; set; }
            public string AppVersion { get; set; }
            public string ErrorCode { get; set; }
            public string ErrorMessage { get; set; }
            public DateTime DateRecorded { get; set; }
        }
    }
}
