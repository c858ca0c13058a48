/*
 * Stores email lists and their contacts in LiteDB files under the application's data folder. List
 * names live in one file, each list's contacts in a file named from its list id plus _SEGMENT, and
 * deleted list ids in a third file. Every method opens its own connection in shared mode and
 * disposes it before returning, so nothing is held between calls except the paths and the error
 * logger. Failures are caught, logged through DbWrapperErrorLog with a code, and turned into null,
 * -1, false or the exception message in place of "OK". AddEmailList reads the deleted ids so a new
 * list does not take one still recorded there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LiteDB;

namespace SuperEmailSender.DB
{
    class DbWrapperEmails
    {
        // contains the _SEGMENT files for email contacts records
        private readonly string _contactsDataPath = System.Windows.Forms.Application.StartupPath + "\\data\\segments\\";
        // contains segments_data.db
        private readonly string _listsDataPath = System.Windows.Forms.Application.StartupPath + "\\data\\segments_data.db";
        // contains segments_delete_data.db
        private readonly string _listsDeleteDataPath = System.Windows.Forms.Application.StartupPath + "\\data\\segments_delete_data.db";

        // in case there's an error
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();

        /// <summary>
        /// One row of the DeleteLists collection: Id is the row's own key, left at zero on insert
        /// so LiteDB assigns it, and ListId is the email list that was deleted.
        /// </summary>
        public class DeletedEmailList
        {
            public int Id { get; set; }
            public int ListId { get; set; }
        }

        /// <summary>
        /// Everytime we delete a list we record the id in DeletedEmailList
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        public bool AddEmailListDeletedRecord(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDeleteDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<DeletedEmailList>("DeleteLists");

                    var record = new DeletedEmailList { ListId = listId };

                    emailListCollection.Insert(record);
                }
                // True only once the insert has returned. Any exception, including failure to open
                // the file, is logged as E009 and gives false, and DeleteEmailList then keeps the
                // list.
                return true;
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E009", ex.Message);
                return false;
            }
        }

        public IEnumerable<DeletedEmailList> GetDeletedRecords()
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDeleteDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<DeletedEmailList>("DeleteLists");

                    var deletedLists = emailListCollection.FindAll();

                    // ToList reads every row while the database is still open, so the caller never
                    // enumerates a query over a disposed connection.
                    return deletedLists.ToList();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E010", ex.Message);
                // A null result here makes the Select in AddEmailList throw, so a failed read of
                // this file ends in AddEmailList returning -1.
                return null;
            }
        }

        /// <summary>
        /// Drops one DeletedEmailList record by its own Id, once start-up has removed the list's file.
        /// </summary>
        public void RemoveDeletedRecord(int deletedRecordId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDeleteDataPath + ";Connection=shared"))
                {
                    // Delete takes the row's own Id, not its ListId. An Id with no row deletes
                    // nothing.
                    db.GetCollection<DeletedEmailList>("DeleteLists").Delete(deletedRecordId);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller gets no result to check.
                _errorLogDb.RecordErrorLogRecord("E006", ex.Message);
            }
        }

        /// <summary>
        /// Create a new email data collection
        ///  we create a new list, a new email Id, so we create a new collection of records
        ///  for that email list id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int AddEmailList(string name)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<EmailList>("EmailLists");

                    // LiteDB 5 numbers from the highest id stored, not from a kept counter as
                    // LiteDB 4 did, so a list deleted since the last start would hand on its id
                    // and its _SEGMENT file, which that start-up then removes: the ids of lists
                    // still recorded as deleted are skipped.
                    var lastId = emailListCollection.FindAll().Select(l => l.Id)
                        .Concat(GetDeletedRecords().Select(d => d.ListId)).DefaultIfEmpty().Max();
                    // Worked example: with stored list ids 1 and 2 and a deleted record for 3, the
                    // largest id is 3 and the new list gets 4. With no lists and no deleted
                    // records, DefaultIfEmpty yields 0, so the first id is 1.
                    var record = new EmailList { ListName = name, Id = lastId + 1 };

                    // Id is set explicitly, so Insert keeps it rather than generating one. An id
                    // already stored would make Insert throw, and the method would return -1.
                    emailListCollection.Insert(record);

                    // Callers get -1 on failure instead.
                    return record.Id;
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E011", ex.Message);
                return -1;
            }

        }

        public string RenameEmailList(string newName, int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<EmailList>("EmailLists");

                    // FindById returns null for an unknown id. The next line then throws, and the
                    // catch returns that exception's message instead of "OK".
                    var record = emailListCollection.FindById(listId);

                    record.ListName = newName;

                    emailListCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E012", ex.Message);
                return ex.Message;
            }
        }

        public EmailList GetEmailList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<EmailList>("EmailLists");

                    // Null comes back both when the id has no record and when opening the file
                    // fails. Only the latter is logged, as E013.
                    return emailListCollection.FindById(listId);
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E013", ex.Message);
                return null;
            }
        }

        public IEnumerable<EmailList> GetEmailLists()
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _listsDataPath + ";Connection=shared"))
                {
                    var emailListCollection = db.GetCollection<EmailList>("EmailLists");

                    var lists = emailListCollection.FindAll();

                    // Materialised inside the using block, as in GetDeletedRecords, so the rows
                    // are read before the connection closes.
                    return lists.ToList();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E014", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Delete an email list record after recording its id as deleted
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        public bool DeleteEmailList(int listId)
        {
            try
            {
                // The id is recorded as deleted before the list row is removed, so it stays known
                // after the row is gone. If recording fails, nothing is deleted and false is
                // returned.
                var recorded = AddEmailListDeletedRecord(listId);
                if (recorded)
                {
                    using (var db = new LiteDatabase("Filename=" + _listsDataPath + ";Connection=shared"))
                    {
                        var emailListCollection = db.GetCollection<EmailList>("EmailLists");

                        // Only the list's row is removed here; this method leaves the list's
                        // _SEGMENT contacts file in place.
                        emailListCollection.Delete(listId);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E007", ex.Message);
                return false;
            }
        }

        public string AddContact(string email, string firstName, string lname, string website, int listId)
        {
            try
            {
                // The contacts file path is the segments folder plus the list id and _SEGMENT, so
                // list 4 uses 4_SEGMENT. Opening a name that does not exist creates it, so the
                // first contact added creates the file.
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // New contacts start unblocked and subscribed, so GetReadyContactsByEmailList
                    // picks them up. DateAdded is a short date string in the current culture's
                    // format. No duplicate check is made here; CheckIfContactExists is a separate
                    // call.
                    var record = new EmailRecord
                    {
                        FirstName = firstName,
                        LastName = lname,
                        EmailAddress = email,
                        DateAdded = DateTime.Now.ToShortDateString(),
                        WebSite = website,
                        Blocked = false,
                        Subscribed = true,
                        EmailListId = listId
                    };

                    contactsCollection.Insert(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E001", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Update contact data, just not the email address
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lname"></param>
        /// <param name="website"></param>
        /// <param name="blocked"></param>
        /// <param name="emailId"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public string UpdateContact(string firstName, string lname, string website, bool blocked, int emailId, int listId, bool subscribed)
        {
            try
            {
                // There is no File.Exists check here, unlike the block and subscribe methods. A
                // listId with no file gets a new empty one, and the lookup below then finds
                // nothing.
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // EmailAddress and EmailListId keep their stored values. An unknown emailId
                    // gives null, the assignments throw, and the exception message is returned.
                    var record = contactsCollection.FindById(emailId);

                    record.FirstName = firstName;
                    record.LastName = lname;
                    record.WebSite = website;
                    record.Blocked = blocked;
                    record.Subscribed = subscribed;

                    contactsCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E002", ex.Message);
                return ex.Message;
            }
        }

        public IEnumerable<EmailRecord> GetContactsByEmailList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // Skip 0 and limit int.MaxValue remove paging, so every record in the file
                    // whose EmailListId equals listId is returned. A listId with no file creates
                    // an empty one and yields an empty list.
                    var emailContacts = contactsCollection.Find(x => x.EmailListId.Equals(listId), 0, int.MaxValue); // Skip and limit

                    return emailContacts.ToList();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E003", ex.Message);
                return null;
            }
        }

        public IEnumerable<EmailRecord> GetReadyContactsByEmailList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // Failures here share code E003 with GetContactsByEmailList, so the log cannot
                    // tell the two apart. Null is returned on failure.
                    var emailContacts = contactsCollection.Find(x => (x.EmailListId.Equals(listId) && x.Blocked == false) && x.Subscribed == true, 0, int.MaxValue); // Skip and limit
                    // read for Send Email process
                    // must not be blocked and must have subscribed=true
                    return emailContacts.ToList(); // all but blocked records
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E003", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Read the email record by the DB's ID number
        /// </summary>
        /// <param name="emailRecordId"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public EmailRecord GetContactById(int emailRecordId, int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // Null when no record has that Id, as well as when the read fails.
                    return contactsCollection.FindById(emailRecordId);
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E015", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// check if a contact already in the email list 
        /// </summary>
        /// <param name="email"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public string CheckIfContactExists(string email, int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var emailContacts = contactsCollection.Find(x => x.EmailAddress.Equals(email) && x.EmailListId.Equals(listId), 0, int.MaxValue); // Skip and limit

                    // LiteDB 5 compares strings ignoring case, so the match is taken again here.
                    return emailContacts.Any(x => x.EmailAddress.Equals(email))?"YES":"NO"; 
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E016", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// delete an email address record from the list file
        /// </summary>
        /// <param name="contactId"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public string DeleteEmailRecord(int contactId, int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // A contactId with no record removes nothing, and the method still returns OK.
                    contactsCollection.Delete(contactId);
                    try
                    {
                        // Rebuild rewrites the file to reclaim the deleted record's space. Any
                        // failure there is swallowed, so the delete still reports OK.
                        db.Rebuild();
                    }
                    catch { }
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E017", ex.Message);
                return ex.Message;
            }
        }

        public string DeleteEmailRecordByEmail(string recordEmail, int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");
                    // The stored address is lower-cased in the query too, so this lookup ignores
                    // case, unlike CheckIfContactExists.
                    var lookupEmail = recordEmail == null ? null : recordEmail.ToLower();
                    var emailLookup = contactsCollection.Find(x => x.EmailAddress.ToLower().Equals(lookupEmail) && x.EmailListId.Equals(listId),
                            0,
                            int.MaxValue);
                    // Only the first match is deleted, so other records with the same address
                    // stay. No match makes First throw, which logs E018 and returns the exception
                    // message.
                    contactsCollection.Delete(emailLookup.First().Id);
                    try
                    {
                        db.Rebuild();
                    }
                    catch { }
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E018", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Count the number of duplicate records all in the SEGMENT filename
        /// to get duplicate emails accross the list and returns the number of such duplicates.
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        public int GetDuplicateContactsCountByList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var emailContacts = contactsCollection.Find(x => x.EmailListId.Equals(listId), 0, int.MaxValue); // Skip and limit 

                    // Grouping runs in memory with the default ordinal string comparison. For
                    // addresses a, a, a, b the groups hold three and one, Skip(1) keeps the two
                    // extra a records, and the count is 2. A and a fall in different groups.
                    var duplicatesList = emailContacts
                                        .GroupBy(s => s.EmailAddress)
                                        .SelectMany(grp => grp.Skip(1));

                    return duplicatesList.Count();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E005", ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// returns list of such duplicate emails accross the specific email list.
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        public IEnumerable<EmailRecord> GetDuplicateEmailsByList(int listId)
        {
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var emailContacts = contactsCollection.Find(x => x.EmailListId.Equals(listId), 0, int.MaxValue); // Skip and limit 

                    // Returns exactly the records the count method counts: the first record read
                    // for each address is left out. Deleting everything returned therefore leaves
                    // one record per address.
                    var duplicatesList = emailContacts
                                        .GroupBy(s => s.EmailAddress)
                                        .SelectMany(grp => grp.Skip(1));

                    return duplicatesList.ToList();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E008", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// How many blocked email addresses in this email list
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        public int GetBlockedContactsCountByList(int listId)
        {
            try
            {
                // A missing file returns -1, the same value as a failure, without opening the
                // database, which would otherwise create an empty file.
                if (!File.Exists(_contactsDataPath + listId.ToString() + "_SEGMENT"))
                {
                    return -1;
                }

                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var emailContacts = contactsCollection.Find(x => x.EmailListId.Equals(listId) && x.Blocked == true,
                        0, int.MaxValue); // Skip and limit

                    return emailContacts.Count();
                }
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E004", ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Blocks an email address from sending
        /// </summary>
        /// <param name="recordId"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public string BlockEmailRecord(int recordId, int listId)
        {
            // Checked before the try, so a missing file gives an empty string, neither OK nor a
            // message, and nothing is logged.
            if (!File.Exists(_contactsDataPath + listId.ToString() + "_SEGMENT"))
            {
                return string.Empty;
            }
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // An unknown recordId gives null, the assignment throws, and E019 is logged
                    // with the message returned.
                    var record = contactsCollection.FindById(recordId);

                    record.Blocked = true;

                    contactsCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E019", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// unBlocks an email address from sending
        /// </summary>
        /// <param name="recordId"></param>
        /// <param name="listId"></param>
        /// <returns></returns>
        public string UnBlockEmailRecord(int recordId, int listId)
        {
            // As in BlockEmailRecord, a missing file returns an empty string without creating one.
            if (!File.Exists(_contactsDataPath + listId.ToString() + "_SEGMENT"))
            {
                return string.Empty;
            }
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    // An unknown recordId ends in the catch, logged as E020.
                    var record = contactsCollection.FindById(recordId);

                    record.Blocked = false;

                    contactsCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E020", ex.Message);
                return ex.Message;
            }
        }

        public string UnSubscribeEmailRecord(int recordId, int listId)
        {
            // A missing file returns an empty string before any database is opened.
            if (!File.Exists(_contactsDataPath + listId.ToString() + "_SEGMENT"))
            {
                return string.Empty;
            }
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var record = contactsCollection.FindById(recordId);

                    // An id with no record counts as done and returns OK, unlike BlockEmailRecord,
                    // where it ends in the catch.
                    if (record == null) return "OK";

                    record.Subscribed = false;

                    contactsCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E021", ex.Message);
                return ex.Message;
            }
        }

        public string SubscribeEmailRecord(int recordId, int listId)
        {
            // A missing file returns an empty string before any database is opened.
            if (!File.Exists(_contactsDataPath + listId.ToString() + "_SEGMENT"))
            {
                return string.Empty;
            }
            try
            {
                using (var db = new LiteDatabase("Filename=" + _contactsDataPath + listId.ToString() + "_SEGMENT" + ";Connection=shared"))
                {
                    var contactsCollection = db.GetCollection<EmailRecord>("contactsData");

                    var record = contactsCollection.FindById(recordId);

                    // As in UnSubscribeEmailRecord, an unknown id is treated as success.
                    if (record == null) return "OK";

                    record.Subscribed = true;

                    contactsCollection.Update(record);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                _errorLogDb.RecordErrorLogRecord("E022", ex.Message);
                return ex.Message;
            }
        }

        public IEnumerable<EmailRecord> UnUsed_GetEmailRecordsByEmail(string emailAddress, int listId)
        {
            return null;
        }
    }
}
