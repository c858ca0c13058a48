/*
 * Stores campaign logs in LiteDB files under the application's data folder. General logs get one
 * file per campaign, while sending logs and sent-address records get one file per campaign and
 * thread pair; deleted-campaign entries go into a single shared file. Each method opens its own
 * LiteDatabase in shared mode, does one insert, delete or full read, and disposes it, so the two
 * path fields are the only state kept between calls. File names are built by string concatenation,
 * so a writer and its reader find the same data only while both build the name the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using LiteDB;

#pragma warning disable 1591

namespace SuperEmailSender.DB
{
    internal class DbWrapperCampaignLogs
    {
        /// <summary>
        /// Deleted campaigns share one database, opened and disposed by each call.
        /// </summary>
        private readonly string _campaignsDeletedDataPath = Application.StartupPath + @"\data\campaigns_deleted_data.db";

        /// <summary>
        /// The trailing backslash lets an id be appended directly as an extension-less file name;
        /// for example, campaign 7 gives "...\data\campaigns\7".
        /// </summary>
        private readonly string _campaignLogDbPath = $@"{Application.StartupPath}\data\campaigns\";

        public void AddCampaignLogRecord(int campaignId, string log, bool isError)
        {
            // Connection=shared lets other LiteDatabase instances, such as those opened by other
            // sending threads, use the same file between calls.
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignLog>("CampaignLog");

                // Id is left at 0 so LiteDB assigns the next int id on insert.
                var item = new CampaignLog
                {
                    CampaignId = campaignId,
                    DateRecorded = DateTime.Now,
                    IsError = isError,
                    Log = log
                };

                col.Insert(item);
            }
        }

        public IEnumerable<CampaignLog> GetLogRecords(int campaignId)
        {
            // The records are read before the database is disposed.
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignLog>("CampaignLog");
                var campaignLogs = col.FindAll();
                // The list keeps FindAll's order, with no sorting by DateRecorded; an empty or
                // newly created file yields an empty list.
                return campaignLogs.ToList();
            }
        }

        public void AddCampaignSendingLogRecord(int campaignId, string log, bool isError, int threadId)
        {
            // Each thread writes its own "<campaign>_<thread>_LOG" file; for example, campaign 7
            // and thread 2 give "7_2_LOG", so threads do not share a file for these writes.
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + "_" + threadId + "_LOG" + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignSendingThreadLog>("CampaignSendingLog");

                var item = new CampaignSendingThreadLog
                {
                    CampaignId = campaignId,
                    DateRecorded = DateTime.Now,
                    IsError = isError,
                    Log = log,
                    ThreadId = threadId
                };

                col.Insert(item);
            }
        }

        public IEnumerable<CampaignSendingThreadLog> GetSendingLogRecords(int campaignId, int threadId)
        {
            // This name must match the one built in AddCampaignSendingLogRecord, or an empty,
            // newly created file is read instead.
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + "_" + threadId + "_LOG" + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignSendingThreadLog>("CampaignSendingLog");
                var campaignLogs = col.FindAll();
                return campaignLogs.ToList();
            }
        }

        /// <summary>
        /// threadId is a string here but an int in GetCampaignSentRecords; the file names match
        /// only when it holds the plain decimal form, so "2" and 2 both give "7_2_SENT".
        /// </summary>
        public void AddCampaignSentRecord(int campaignId, int emailId, string email, string threadId)
        {
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + "_" + threadId + "_SENT" + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignSendingLog>("CampaignSentLog");

                var item = new CampaignSendingLog
                {
                    CampaignId = campaignId,
                    EmailId = emailId,
                    EmailAddress = email,
                    DateRecorded = DateTime.Now
                };

                col.Insert(item);
            }
        }

        public IEnumerable<CampaignSendingLog> GetCampaignSentRecords(int campaignId, int threadId)
        {
            // This reads the "<campaign>_<thread>_SENT" file written by AddCampaignSentRecord, so
            // each call covers one thread only.
            using (var db = new LiteDatabase("Filename=" + _campaignLogDbPath + campaignId + "_" + threadId + "_SENT" + ";Connection=shared"))
            {
                var col = db.GetCollection<CampaignSendingLog>("CampaignSentLog");
                var campaignLogs = col.FindAll();
                return campaignLogs.ToList();
            }
        }

        /// <summary>
        /// Records a deleted campaign with its thread count, which together with the campaign id is
        /// enough to rebuild the per-thread file names above.
        /// </summary>
        public void AddCampaignDeletedRecord(int campaignId, int threadsCount)
        {
            using (var db = new LiteDatabase("Filename=" + _campaignsDeletedDataPath + ";Connection=shared"))
            {
                var col = db.GetCollection<DeletedCampaignLog>("DeletedCampaignLog");

                var item = new DeletedCampaignLog
                {
                    CampaignId = campaignId,
                    ThreadsCount = threadsCount
                };

                // Insert fills in the entry's Id, and RemoveDeletedCampaignRecord later expects
                // that Id rather than the campaign id.
                col.Insert(item);
            }
        }

        public void RemoveDeletedCampaignRecord(int deletedRecordId)
        {
            using (var db = new LiteDatabase("Filename=" + _campaignsDeletedDataPath + ";Connection=shared"))
            {
                var col = db.GetCollection<DeletedCampaignLog>("DeletedCampaignLog");
                // Delete works by document id; an unknown id deletes nothing and does not throw.
                col.Delete(deletedRecordId);
                try
                {
                    // Rebuild compacts the file after the removal; its failure is swallowed, so
                    // the delete stands even when compaction fails.
                    db.Rebuild();
                }
                catch
                {
                    //ignore
                }
            }
        }

        public IEnumerable<DeletedCampaignLog> GetDeletedRecords()
        {
            using (var db = new LiteDatabase("Filename=" + _campaignsDeletedDataPath + ";Connection=shared"))
            {
                var col = db.GetCollection<DeletedCampaignLog>("DeletedCampaignLog");
                var deletedLogRecords = col.FindAll();
                return deletedLogRecords.ToList();
            }
        }

        /// <summary>
        /// A general campaign log entry, stored in the "CampaignLog" collection of the campaign's
        /// own file.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class CampaignLog
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public DateTime DateRecorded { get; set; }
            public bool IsError { get; set; }
            public string Log { get; set; }
        }

        /// <summary>
        /// A per-thread sending log entry; ThreadId repeats the number already encoded in the file
        /// name.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class CampaignSendingThreadLog
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public int ThreadId { get; set; }
            public DateTime DateRecorded { get; set; }
            public bool IsError { get; set; }
            public string Log { get; set; }
        }

        /// <summary>
        /// One address sent to by a campaign thread; the thread itself is identified only by the
        /// file it lives in.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class CampaignSendingLog
        {
            public int Id { get; set; }
            public string EmailAddress { get; set; }
            public int CampaignId { get; set; }
            public DateTime DateRecorded { get; set; }
            public int EmailId { get; set; }
        }

        /// <summary>
        /// An entry for a deleted campaign, kept in the shared deleted-campaigns file.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class DeletedCampaignLog
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public int ThreadsCount { get; set; }
        }
    }
}
