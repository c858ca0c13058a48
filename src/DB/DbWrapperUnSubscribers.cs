/*
 * Keeps unsubscribed contacts in the "UnSubContacts" collection of one shared LiteDB file. Each
 * call opens and disposes its own database. An add returns the id LiteDB assigns, and the two
 * readers return either the full set or the entries for one segment. The readers return null on
 * any failure, and an empty list when nothing matches, so callers can tell the two apart.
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
    internal class DbWrapperUnSubscribers
    {
        private readonly string _unSubsDataPath = $@"{Application.StartupPath}\data\unSubs_data.db";

        public int AddUnsubscribedRecord(string email, int emailId, int segmentId, int campaignId, DateTime unSubDate)
        {
            using (var db = new LiteDatabase("Filename=" + _unSubsDataPath + ";Connection=shared"))
            {
                var col = db.GetCollection<UnSubscribeRecord>("UnSubContacts");

                var unSubRecord = new UnSubscribeRecord
                {
                    Email = email,
                    EmailId = emailId,
                    SegmentId = segmentId,
                    CampaignId = campaignId,
                    UnSubDate = unSubDate
                };

                col.Insert(unSubRecord);

                // Insert fills in the auto-assigned Id on the object, so the new record's id is
                // returned.
                return unSubRecord.Id;
            }
        }


        public IEnumerable<UnSubscribeRecord> GetUnSubscribedContacts()
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _unSubsDataPath + ";Connection=shared"))
                {
                    var col = db.GetCollection<UnSubscribeRecord>("UnSubContacts");

                    // ToList runs inside the using block because the query cannot be enumerated
                    // after disposal.
                    return col.FindAll().ToList();
                }
            }
            catch
            {
                // Null means the read failed, as opposed to an empty list, which means no contacts
                // are stored.
                return null;
            }
        }

        public IEnumerable<UnSubscribeRecord> GetUnSubscribedContactsByList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _unSubsDataPath + ";Connection=shared"))
                {
                    var col = db.GetCollection<UnSubscribeRecord>("UnSubContacts");

                    // The listId argument is matched against SegmentId, so a segment id must be
                    // passed.
                    return col.Find(x => x.SegmentId.Equals(listId)).ToList();
                }
            }
            catch
            {
                return null;
            }
        }

        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public class UnSubscribeRecord
        {
            public int Id { get; set; }
            public string Email { get; set; }
            public int EmailId { get; set; }
            public int SegmentId { get; set; }
            public int CampaignId { get; set; }
            public DateTime UnSubDate { get; set; }
        }
    }
}
