/*
 * Tests DbWrapperEmails and DbWrapperCampaigns directly, with no window. Each test first calls
 * Fresh to delete the data folder and recreate its segments and campaigns subfolders, then opens
 * wrappers over that empty data. The checks rely on ids being handed out from 1 in insertion
 * order.
 */
using System;
using System.IO;
using System.Linq;
using SuperEmailSender.DB;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data layer where no window test takes the same path: the contacts a campaign sends to,
    /// and a campaign's links through deletion and archiving. (Services, templates and list counts
    /// are covered through their pages; campaign logs through the Logs page.)
    /// </summary>
    [Collection("ui")]
    public class DataTests
    {
        [Fact]
        public void ReadyContactsLeaveOutBlockedAndUnsubscribedAndAMissingListFileStaysMissing()
        {
            Fresh();
            var db = new DbWrapperEmails();
            var id = db.AddEmailList("Customers");
            foreach (var email in new[] { "a@example.com", "b@example.com", "c@example.com" }) db.AddContact(email, "F", "L", "", id);
            // Ids 2 and 3 are b and c, because the contacts were stored in that order into empty
            // data.
            db.BlockEmailRecord(2, id);
            db.UnSubscribeEmailRecord(3, id);
            Assert.Equal(new[] { "a@example.com" }, db.GetReadyContactsByEmailList(id).Select(c => c.EmailAddress));
            // Subscribing c again makes it ready, so the ready ids become 1 and 3.
            db.SubscribeEmailRecord(3, id);
            Assert.Equal(new[] { 1, 3 }, db.GetReadyContactsByEmailList(id).Select(c => c.Id));

            // List 9 was never created: its blocked count is -1 and blocking in it returns an
            // empty string.
            Assert.Equal((-1, ""), (db.GetBlockedContactsCountByList(9), db.BlockEmailRecord(1, 9)));
            // The failed block leaves no segment file behind for that list.
            Assert.False(File.Exists(Path.Combine(AppHost.DataDir, "segments", "9_SEGMENT")));
        }

        [Fact]
        public void DeletingACampaignWithItsLinksLeavesTheOtherOneAndArchivingHidesIt()
        {
            Fresh();
            int service;
            using (var smtp = new DbWrapperSmtp())
                service = smtp.AddDeliveryServer("Office", DeliveryServiceType.Smtp, "N", "n@example.com", "r@example.com", 0);
            using var db = new DbWrapperCampaigns();
            var ids = new[] { "Spring", "Summer" }.Select(name =>
            {
                // List id 1 and template id 1 are never created here; the links are stored
                // regardless, and only counts and names are checked.
                var id = db.AddCampaign(name, 1, DateTime.Now, 0, false, 0, false, true, 2, 0, 0);
                db.AddCampaignDeliveryServicesRecord(id, service);
                db.AddCampaignTemplate(id, 1);
                db.AddCampaignHeader(id, "X-Tag", name);
                return id;
            }).ToArray();

            // As the campaigns page deletes one.
            db.DeleteCampaign(ids[0]);
            // The delete calls are made one by one; deleting the campaign row on its own does not
            // remove its services, templates or headers.
            db.DeleteCampaignDeliveryServices(ids[0]);
            db.DeleteCampaignTemplates(ids[0]);
            db.DeleteCampaignHeaders(ids[0]);
            Assert.Equal(new[] { "Summer" }, db.GetAllCampaignsList().Select(c => c.Name));
            Assert.Equal("Office", db.GetCampaignDeliveryServices(ids[1]).Single().FriendlyName);
            Assert.Single(db.GetCampaignTemplates(ids[1]));
            Assert.Equal("Summer", db.GetCampaignHeaders(ids[1]).Single().Value);
            // The deleted campaign leaves no headers behind.
            Assert.Empty(db.GetCampaignHeaders(ids[0]));

            // Only Summer remains, and it is listed as waiting and not yet archived.
            Assert.Single(db.GetWaitingActiveCampaignsList());
            Assert.Empty(db.GetAllCampaignsListForArchive());
            // Summer is marked finished (status 3) and then archived, which moves it out of the
            // active and unarchived lists.
            db.UpdateCampaignStatus(3, ids[1]);
            db.ArchiveCampaign(ids[1]);
            Assert.Empty(db.GetWaitingActiveCampaignsList());
            Assert.Empty(db.GetUnArchivedCampaignsList());
            Assert.Single(db.GetAllCampaignsListForArchive());
        }

        /// <summary>Empty data folders, as the program makes them at start.</summary>
        private static void Fresh()
        {
            // Deletes the folder recursively, so that contacts, campaigns and segment files from
            // earlier tests are all gone.
            if (Directory.Exists(AppHost.DataDir)) Directory.Delete(AppHost.DataDir, true);
            foreach (var dir in new[] { "segments", "campaigns" }) Directory.CreateDirectory(Path.Combine(AppHost.DataDir, dir));
        }
    }
}
