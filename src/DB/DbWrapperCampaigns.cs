/*
 * Stores email campaigns and their link records (delivery services, templates, custom headers) in
 * one LiteDB file, with one collection for each kind of record. Every link record carries the
 * CampaignId returned by AddCampaign, and each Get or Delete method for links selects by that
 * field. A campaign's fields are changed by small Update methods: each loads the record by id,
 * sets one field and saves the whole record back. GetCampaignDeliveryServices joins across
 * databases, turning link rows into delivery services through a DbWrapperSmtp instance. The LiteDB
 * handle and an unmanaged block are released through the Dispose(bool) pattern.
 */
using System;
using LiteDB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace SuperEmailSender.DB
{
    public class DbWrapperCampaigns : IDisposable
    {
        /// <summary>
        /// Unmanaged 100-byte block allocated for each instance; Dispose(bool) frees it on both the
        /// explicit path and the finalizer path, and zeroes the pointer so it is freed only once.
        /// </summary>
        private IntPtr _nativeResource = Marshal.AllocHGlobal(100);
        /// <summary>
        /// Second database wrapper, used here only to turn delivery-service ids into
        /// DeliveryService objects.
        /// </summary>
        private readonly DbWrapperSmtp _smtpDb = new DbWrapperSmtp();
        /// <summary>
        /// Handle to campaigns_data.db; every collection in this class is reached through it.
        /// </summary>
        private readonly LiteDatabase _campaignsData;
        /// <summary>
        /// Set at the end of Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool _isDisposed;

        public DbWrapperCampaigns()
        {
            // The file lives in a data folder beside the executable, and the path is joined with
            // backslashes.
            var campaignsDataPath = Application.StartupPath + "\\data\\campaigns_data.db";
            // Shared connection mode lets other LiteDatabase instances on the same file, such as
            // other instances of this wrapper, work alongside this one.
            _campaignsData = new LiteDatabase("Filename=" + campaignsDataPath + ";Connection=shared");
            // LiteDB 5's shared BsonMapper can hand a type's map, still half built, to a second
            // thread ("Member CampaignId not found on BsonMapper"): the maps of the types the send
            // threads first use at the same moment are built here, before those threads start.
            foreach (var type in new[] { typeof(CampaignHeaders), typeof(CampaignTemplate), typeof(DbWrapperTemplates.EmailTemplate), typeof(DbWrapperCampaignLogs.CampaignSendingThreadLog), typeof(DbWrapperCampaignLogs.CampaignSendingLog) })
                BsonMapper.Global.ToDocument(type, Activator.CreateInstance(type));
        }

        /// <summary>
        /// Link row tying one campaign to one delivery service; a campaign with several services
        /// has several rows.
        /// </summary>
        public class CampaignDeliveryServices
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public int DeliveryServiceId { get; set; }
        }
        /// <summary>
        /// Id starts at 0, so Insert fills it with LiteDB's auto id, and the returned value is the
        /// key of the new row.
        /// </summary>
        public int AddCampaignDeliveryServicesRecord(int campaignId, int deliveryServiceId)
        {
            var col = _campaignsData.GetCollection<CampaignDeliveryServices>("Campaign_DeliveryServices");

            var rec = new CampaignDeliveryServices
            {
                CampaignId = campaignId,
                DeliveryServiceId = deliveryServiceId
            };

            col.Insert(rec);

            return rec.Id;
        }
        public IEnumerable<CampaignDeliveryServices> GetCampaignDeliveryServicesRecords(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignDeliveryServices>("Campaign_DeliveryServices");
            return col.Find(x => x.CampaignId.Equals(campaignId));
        }
        public List<DeliveryService> GetCampaignDeliveryServices(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignDeliveryServices>("Campaign_DeliveryServices");
            var campaignDeliveryServicesCollection = col.Find(x => x.CampaignId.Equals(campaignId));

            // Makes one lookup in the SMTP database per link row, so a campaign with three links
            // makes three calls and yields a three-item list.
            return campaignDeliveryServicesCollection.Select(link => _smtpDb.GetDeliveryServiceById(link.DeliveryServiceId)).ToList();
        }
        /// <summary>
        /// Removes only the link rows; the delivery services themselves in the SMTP database are
        /// untouched.
        /// </summary>
        public void DeleteCampaignDeliveryServices(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignDeliveryServices>("Campaign_DeliveryServices");
            col.DeleteMany(x => x.CampaignId.Equals(campaignId));
        }

        /// <summary>
        /// Link row tying a campaign to a template id; several rows mean several templates.
        /// </summary>
        public class CampaignTemplate
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public int TemplateId { get; set; }
        }
        public IEnumerable<CampaignTemplate> GetCampaignTemplates(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignTemplate>("Campaign_Templates");
            return col.Find(x => x.CampaignId.Equals(campaignId));
        }
        public void AddCampaignTemplate(int campaignId, int templateId)
        {
            var col = _campaignsData.GetCollection<CampaignTemplate>("Campaign_Templates");

            var rec = new CampaignTemplate
            {
                CampaignId = campaignId,
                TemplateId = templateId
            };

            col.Insert(rec);
        }
        public void DeleteCampaignTemplates(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignTemplate>("Campaign_Templates");
            col.DeleteMany(x => x.CampaignId.Equals(campaignId));
            // Rebuild rewrites the database file to reclaim the space the deleted rows held; any
            // exception from it is swallowed, so the deletions stand even if the rebuild fails.
            try
            {
                _campaignsData.Rebuild();
            }
            catch
            {
            }
        }

        /// <summary>
        /// One custom header name/value pair for a campaign; AddCampaignHeader does no duplicate
        /// check, so the same name can be stored more than once.
        /// </summary>
        public class CampaignHeaders
        {
            public int Id { get; set; }
            public int CampaignId { get; set; }
            public string Name { get; set; }
            public string Value { get; set; }
        }
        public IEnumerable<CampaignHeaders> GetCampaignHeaders(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignHeaders>("Campaign_Headers");
            return col.Find(x => x.CampaignId.Equals(campaignId));
        }
        public void AddCampaignHeader(int campaignId, string name, string value)
        {
            var col = _campaignsData.GetCollection<CampaignHeaders>("Campaign_Headers");

            var rec = new CampaignHeaders
            {
                CampaignId = campaignId,
                Name = name,
                Value = value
            };

            col.Insert(rec);
        }
        public void DeleteCampaignHeaders(int campaignId)
        {
            var col = _campaignsData.GetCollection<CampaignHeaders>("Campaign_Headers");
            col.DeleteMany(x => x.CampaignId.Equals(campaignId));
        }

        /// <summary>
        /// Status values 0 and 1 are the ones GetWaitingActiveCampaignsList selects, and only
        /// Status 0 is left out of GetAllCampaignsListForArchive.
        /// </summary>
        public class Campaign
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int ListId { get; set; }
            public DateTime StarTime { get; set; }
            public DateTime FinishTime { get; set; }
            public int Status { get; set; }
            public int PercentageFinish { get; set; }
            public bool ManualRun { get; set; }
            public bool SmtpRotation { get; set; }
            public int TimePause { get; set; }
            public bool SimulationMode { get; set; }
            public int Recipients { get; set; }
            public int SentEmails { get; set; }
            public bool Archived { get; set; }
            public int ThreadCount { get; set; }
            public int RandomPauseStart { get; set; }
            public int RandomPauseEnd { get; set; }
            public bool StopFlag { get; set; }
            public bool StoppingFlag { get; set; }
        }

        /// <summary>
        /// Like every Update method below, this loads the whole record, changes one field and
        /// writes the whole record back. campId must exist: FindById returns null for an unknown
        /// id, and the assignment then throws NullReferenceException.
        /// </summary>
        public void UpdateCampaignStoppingFlag(bool status, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.StoppingFlag = status;
            col.Update(rec);
        }
        public void UpdateCampaignStopFlag(bool status, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.StopFlag = status;
            col.Update(rec);
        }
        public void UpdateCampaignStatus(int status, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.Status = status;
            col.Update(rec);
        }
        public void UpdateCampaignRecipientsCount(int recipients, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.Recipients = recipients;
            col.Update(rec);
        }
        /// <summary>
        /// Stamps the current local time, replacing the starTime that was given to AddCampaign.
        /// </summary>
        public void UpdateCampaignStartTime(int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.StarTime = DateTime.Now;
            col.Update(rec);
        }
        /// <summary>
        /// Also uses local time, so FinishTime minus StarTime gives the run's duration on this
        /// machine's clock.
        /// </summary>
        public void UpdateCampaignFinishTime(int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.FinishTime = DateTime.Now;
            col.Update(rec);
        }
        public void UpdateCampaignThreadCount(int campId, int threadCount)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.ThreadCount = threadCount;
            col.Update(rec);
        }
        /// <summary>
        /// Stores progress exactly as given; nothing here holds it within 0 to 100.
        /// </summary>
        public void UpdateCampaignProgress(int progress, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.PercentageFinish = progress;
            col.Update(rec);
        }
        public void UpdateCampaignSentEmails(int sent, int campId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campId);
            rec.SentEmails = sent;
            col.Update(rec);
        }

        /// <summary>
        /// Builds a campaign with Status 0, zero progress, zero sent emails, zero threads and both
        /// stop flags cleared, then picks its id by hand before inserting it.
        /// </summary>
        public int AddCampaign(string name, int listId, DateTime starTime, int status, bool rotation, int timePause,
            bool simulation, bool manualRun, int recipients, int randomPauseStart, int randomPauseEnd)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");

            var rec = new Campaign
            {
                Name = name,
                ListId = listId,
                StarTime = starTime,
                Status = 0,
                PercentageFinish = 0,
                SmtpRotation = rotation,
                TimePause = timePause,
                SimulationMode = simulation,
                ManualRun = manualRun,
                Recipients = recipients,
                SentEmails = 0,
                ThreadCount = 0,
                Archived = false,
                RandomPauseEnd = randomPauseEnd,
                RandomPauseStart = randomPauseStart,
                StopFlag = false,
                StoppingFlag = false
            };

            // As in DbWrapperEmails.AddEmailList: LiteDB 5 would hand on the id, and the log
            // files, of a campaign deleted since the last start, so those ids are skipped.
            rec.Id = col.FindAll().Select(c => c.Id)
                .Concat(new DbWrapperCampaignLogs().GetDeletedRecords().Select(d => d.CampaignId)).DefaultIfEmpty().Max() + 1;
            // Example: stored ids 3 and 5 plus a deleted-campaign record for 7 give 8. With no
            // campaigns and no deleted records, DefaultIfEmpty yields 0, so the first id is 1.
            // Because Id is already set, Insert keeps it.
            col.Insert(rec);

            // This Id is the CampaignId the link collections expect.
            return rec.Id;
        }
        public IEnumerable<Campaign> GetCampaignByName(string campName)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            // Find narrows the set inside LiteDB; the Where below then keeps only exact,
            // case-equal names, so a campaign named "Promo" no longer matches "promo".
            var resut = col.Find(x => x.Name.Equals(campName));
            // LiteDB 5 compares strings ignoring case, so the match is taken again here.
            return resut.Where(x => x.Name.Equals(campName));
        }
        public IEnumerable<Campaign> GetAllCampaignsList()
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            return col.FindAll();
        }
        /// <summary>
        /// Selects every campaign whose Status is anything but 0, whether or not it is archived.
        /// </summary>
        public IEnumerable<Campaign> GetAllCampaignsListForArchive()
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            return col.Find(x => x.Status != 0);
        }
        /// <summary>
        /// Selects by the Archived flag alone, whatever the Status.
        /// </summary>
        public IEnumerable<Campaign> GetUnArchivedCampaignsList()
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            return col.Find(x => x.Archived == false);
        }
        /// <summary>
        /// Selects Status 0 or 1, including campaigns already archived.
        /// </summary>
        public IEnumerable<Campaign> GetWaitingActiveCampaignsList()
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            return col.Find(x => x.Status.Equals(0) || x.Status.Equals(1));
        }
        /// <summary>
        /// Only sets the Archived flag, leaving the status and link rows unchanged; as with the
        /// Update methods, the id must exist.
        /// </summary>
        public void ArchiveCampaign(int campaignId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            var rec = col.FindById(campaignId);
            rec.Archived = true;
            col.Update(rec);
        }
        /// <summary>
        /// Removes only the campaigns record; the header, template and delivery-service rows keyed
        /// by this id stay until their own Delete methods run.
        /// </summary>
        public void DeleteCampaign(int campaignId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            col.Delete(campaignId);
        }

        /// <summary>
        /// Returns null when no campaign has this id.
        /// </summary>
        public Campaign GetCampaign(int campaignId)
        {
            var col = _campaignsData.GetCollection<Campaign>("campaigns");
            return col.FindById(campaignId);
        }

        /// <summary>
        /// Releases everything through Dispose(true), then suppresses the finalizer, which would
        /// have nothing left to free.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// disposing is true only when called from Dispose(); the finalizer passes false, so it
        /// frees only the unmanaged block and leaves the LiteDB object, which may already have been
        /// finalized, alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed) return;

            if (disposing)
            {
                _campaignsData.Dispose();
            }

            if (_nativeResource != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_nativeResource);
                _nativeResource = IntPtr.Zero;
            }

            _isDisposed = true;
        }
        /// <summary>
        /// Runs only if Dispose was never called.
        /// </summary>
        ~DbWrapperCampaigns()
        {
            Dispose(false);
        }
    }
}
