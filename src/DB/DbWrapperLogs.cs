/*
 * Keeps a log of campaign runs in its own LiteDB file, one CampaignLog row per run. AddCampLog
 * creates the row with zero counters and returns its id, which UpdateLogSent uses to add one to
 * TotalSent on each call. ClearLog removes all rows at once, and Dispose releases the database and
 * an unmanaged block as the campaigns wrapper does.
 */
using System;
using LiteDB;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SuperEmailSender.DB
{
    class DbWrapperLogs : IDisposable
    {
        private IntPtr _nativeResource = Marshal.AllocHGlobal(100);
        private readonly LiteDatabase _logsData;
        private bool _isDisposed;
        /// <summary>
        /// Log file in the data folder beside the executable, separate from campaigns_data.db.
        /// </summary>
        private readonly string _logsDataPath = Application.StartupPath + "\\data\\logs_data.db";

        public DbWrapperLogs()
        {
            // Shared mode lets other instances of this wrapper open the same log file.
            _logsData = new LiteDatabase("Filename=" + _logsDataPath + ";Connection=shared");
        }
        public IEnumerable<CampaignLog> GetAllLogs()
        {
            var col = _logsData.GetCollection<CampaignLog>("CampLogs");
            return col.FindAll();
        }
        public IEnumerable<CampaignLog> GetLogByName(string campName)
        {
            var col = _logsData.GetCollection<CampaignLog>("CampLogs");
            // No case-sensitive recheck follows here, unlike in GetCampaignByName.
            return col.Find(x => x.CampName.Equals(campName));
        }

        /// <summary>
        /// Stores display strings for the template, list, servers and rotation rather than ids;
        /// both counters start at 0 and Insert fills Id.
        /// </summary>
        public int AddCampLog(string campName, string template, string list, string smtpServers, string rotation, int recipientsCount)
        {
            var col = _logsData.GetCollection<CampaignLog>("CampLogs");
            var rec = new CampaignLog
            {
                CampName = campName,
                Template = template,
                List = list,
                SmtpServers = smtpServers,
                Rotation = rotation,
                RecipientsCount = recipientsCount,
                TotalSent = 0,
                TotalFailed = 0
            };

            col.Insert(rec);
            return rec.Id;
        }
        /// <summary>
        /// Adds one per call by loading the row, incrementing it and saving it; id must be one that
        /// AddCampLog returned, since FindById gives null for an unknown id and the increment then
        /// throws.
        /// </summary>
        public void UpdateLogSent(int id)
        {
            var col = _logsData.GetCollection<CampaignLog>("CampLogs");
            var rec = col.FindById(id);
            rec.TotalSent = rec.TotalSent + 1;
            col.Update(rec);
        }

        #region Scope

        /// <summary>
        /// Drops the whole collection, then Rebuild compacts the file; unlike in
        /// DeleteCampaignTemplates, a Rebuild exception is not caught here and reaches the caller.
        /// </summary>
        public void ClearLog()
        {
            _logsData.DropCollection("CampLogs");
            _logsData.Rebuild();
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The finalizer passes false, so only the unmanaged block is freed on that path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed) return;

            if (disposing)
            {
                _logsData.Dispose();
            }

            if (_nativeResource != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_nativeResource);
                _nativeResource = IntPtr.Zero;
            }

            _isDisposed = true;
        }
        ~DbWrapperLogs()
        {
            Dispose(false);
        }

        public class CampaignLog
        {
            public int Id { get; set; }
            public string CampName { get; set; }
            public string Template { get; set; }
            public string List { get; set; }
            public string SmtpServers { get; set; }
            public string Rotation { get; set; }
            public int RecipientsCount { get; set; }
            public int TotalSent { get; set; }
            public int TotalFailed { get; set; }
        }
    }
}
