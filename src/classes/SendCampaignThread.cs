/*
 * Runs one email campaign across background threads. StartCampaignThread loads the campaign's
 * delivery services and ready contacts, splits the contacts into chunks, and starts one thread per
 * chunk running the Gmail, SMTP or Postal sending loop for its service. Each loop builds a
 * personalised message per recipient, sends it or only records it in simulation mode, pauses, and
 * logs each step. The threads share BreakCampaign, TotalEmailSentCount and a locked list of active
 * thread numbers; StopCampaign sets the flag and empties the list. StartCampaignThread polls that
 * list to update progress, then writes the final status and UI state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MimeKit;
using SuperEmailSender.DB;
using SuperEmailSender.DeliveryServices;
using SuperEmailSender.Properties;
using static SuperEmailSender.DB.DbWrapperSmtp;

namespace SuperEmailSender.classes
{
    /// <summary>
    /// Holds the state of one campaign run. The database wrappers below are created once per
    /// instance and used by every sending thread this instance starts, alongside the shared flags
    /// and counters.
    /// </summary>
    internal class SendCampaignThread
    {
        private readonly HelperMethods _helpers = new HelperMethods();

        private readonly DbWrapperSmtp _smtpDb = new DbWrapperSmtp();

        private readonly DbWrapperTemplates _templateDb = new DbWrapperTemplates();
        private readonly DbWrapperEmails _listsDb = new DbWrapperEmails();

        private readonly DbWrapperCampaigns _campaignsDb = new DbWrapperCampaigns();
        private readonly DbWrapperCampaignLogs _campaignsLogDb = new DbWrapperCampaignLogs();
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();

        /// <summary>
        /// Numbers of the sending threads still at work, guarded by locking the list itself. Each
        /// sending method adds its number on entry and removes it in its finally block.
        /// StartCampaignThread keeps polling while the list is non-empty, so this list, not the
        /// Thread objects, decides when the campaign counts as finished.
        /// </summary>
        private readonly List<int> _runningThreadsData = new List<int>();

        /// <summary>
        /// Set true when StartCampaignThread begins and back to false in its finally block,
        /// whatever the outcome of the run.
        /// </summary>
        public bool CampaignLive { get; set; }
        /// <summary>
        /// Shared stop signal. Every sending loop checks it before each recipient and returns when
        /// it is set. StopCampaign, the connection-failure branches and the outer catch of
        /// StartCampaignThread set it; StartCampaignThread clears it only at the start of a run.
        /// </summary>
        public bool BreakCampaign { get; set; }

        /// <summary>
        /// A public field rather than a property so the sending threads can pass it by ref to
        /// Interlocked.Increment; each successful or simulated send adds one. StartCampaignThread
        /// reads it to write the sent count and the progress percentage.
        /// </summary>
        public int TotalEmailSentCount;

        /// <summary>
        /// Count of rotation threads actually started. It is reset to 0 when rotation mode begins,
        /// raised by CreateRotationThread after each successful start, and then written to the
        /// campaign record as its thread count.
        /// </summary>
        private int _totalRotationCampaignThreads;

        /// <summary>
        /// Called at the start of each sending method with its thread number. The lock is needed
        /// because several sending threads and the monitoring loop touch the list at once, and
        /// List&lt;int&gt; does not guard itself.
        /// </summary>
        private void AddNewActiveThread(int id)
        {
            lock (_runningThreadsData) _runningThreadsData.Add(id);
        }

        /// <summary>
        /// List.Remove drops only the first matching number and does nothing when it is absent, for
        /// example after stopAllThreads has already emptied the list. Thread numbers are distinct
        /// within one launch (chunk indexes or a running counter), so each call removes its own
        /// thread's entry.
        /// </summary>
        private void StopActiveThread(int id)
        {
            lock (_runningThreadsData) _runningThreadsData.Remove(id);
        }

        /// <summary>
        /// Polled by StartCampaignThread; it returns false as soon as the list is empty, whether
        /// the threads finished their recipients or StopCampaign emptied it.
        /// </summary>
        private bool CheckIfAnyThreadIsStillActive()
        {
            lock (_runningThreadsData) return _runningThreadsData.Count > 0;
        }

        /// <summary>
        /// Empties the list in one step, so the monitoring loop in StartCampaignThread stops
        /// waiting at its next check even if some sending threads are still busy with their current
        /// recipient. Those threads still call StopActiveThread in their finally blocks, which then
        /// finds nothing to remove.
        /// </summary>
        private void stopAllThreads()
        {
            lock (_runningThreadsData) _runningThreadsData.Clear();
        }
        /// <summary>
        /// Use GmailWrapper to connect and send email.
        /// </summary>
        /// <param name="campaign">Campaign to use</param>
        /// <param name="emailList">List of emails to send</param>
        /// <param name="deliveryService">Delivery service wrapper</param>
        /// <param name="gmailSmtpClient">MailKit.SmtpClient Connected and Authenticated client</param>
        /// <param name="emailListThreadCounter">Thread counter for logging</param>
        private void Single_StartSending_Gmail(DbWrapperCampaigns.Campaign campaign, IEnumerable<EmailRecord> emailList, DeliveryService deliveryService, MailKit.Net.Smtp.SmtpClient gmailSmtpClient, int emailListThreadCounter)
        {
            // Registered before the try, so the finally block below always has an entry to remove,
            // and every return inside the loop still passes through that finally.
            AddNewActiveThread(emailListThreadCounter);
            try
            {
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false, emailListThreadCounter);
                // One MimeMessage serves every recipient of this thread; the addresses and headers
                // are cleared and the subject and body replaced on each pass.
                var message = new MimeMessage();
                // Materialises the sequence once so it is not enumerated again; an array passed in
                // is used as it is.
                var recipients = emailList as EmailRecord[] ?? emailList.ToArray();
                foreach (var er in recipients)
                {
                    try
                    {
                        //campaign suspended flag check
                        var stopThisCampaign = _campaignsDb.GetCampaign(campaign.Id).StopFlag;
                        // The stop flag is read fresh from the database before every recipient, so
                        // a stop request takes effect after the recipient in progress. The flag is
                        // written back as true and StopCampaign then halts the other threads of
                        // this run through BreakCampaign; StartCampaignThread resets the flag to
                        // false when the run ends.
                        if (stopThisCampaign == true)
                        {
                            _campaignsDb.UpdateCampaignStoppingFlag(true, campaign.Id);
                            StopCampaign("Campaign Stopped By User", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        //check global campaign stop signal
                        if (BreakCampaign)
                        {
                            // Another thread or the starting code has already stopped the
                            // campaign. StopCampaign is called again here, which rewrites the
                            // status and logs why this thread left.
                            StopCampaign("Error In Campaign! Check Logs", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Building Message...", false, emailListThreadCounter);
                        // Clearing comes before the new addresses are added; without it, To would
                        // collect every earlier recipient of this thread and the custom headers
                        // would be added once more on each pass.
                        message.To.Clear();
                        message.From.Clear();
                        message.ReplyTo.Clear();
                        message.Headers.Clear();
                        message.From.Add(new MailboxAddress(deliveryService.FromName, deliveryService.FromAddress));
                        // The recipient gets an empty display name; only the address from the
                        // contact record is used.
                        message.To.Add(new MailboxAddress("", er.EmailAddress));
                        message.ReplyTo.Add(new MailboxAddress(deliveryService.FromName, deliveryService.ReplyTo));

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Checking Custom Headers...", false, emailListThreadCounter);
                        // Custom headers are loaded from the database for every recipient, so
                        // header changes made during a run apply to later messages.
                        var cheaderList = _campaignsDb.GetCampaignHeaders(campaign.Id);
                        var campaignHeaders = cheaderList as DbWrapperCampaigns.CampaignHeaders[] ?? cheaderList.ToArray();
                        if (campaignHeaders.Any())
                        {
                            foreach (var item in campaignHeaders)
                            {
                                // HeaderList.Add appends, so two campaign headers with the same
                                // name both appear in the message.
                                message.Headers.Add(item.Name, item.Value);
                            }
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Build The Message Template", false, emailListThreadCounter);
                        var templates = _campaignsDb.GetCampaignTemplates(campaign.Id);
                        var allTemplates = templates as DbWrapperCampaigns.CampaignTemplate[] ?? templates.ToArray();
                        // With more than one template, one is picked at random for each recipient;
                        // otherwise the first entry is used. A campaign with no templates makes
                        // allTemplates[0] throw, and the per-recipient catch below turns that into
                        // a stopped campaign.
                        if (allTemplates.Count() > 1)
                        {
                            //pick random template
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pick Random Template", false, emailListThreadCounter);
                            // A new Random is made for each recipient. Next(0, n) returns 0 to
                            // n-1, so with three templates the index is 0, 1 or 2 and every
                            // template can be chosen.
                            var rnd = new Random();
                            var templateIndex = rnd.Next(0, allTemplates.Count());
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[templateIndex].TemplateId);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);

                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            //personalising subject
                            var subject = emailTemplate.Subject ?? "Hi";
                            // A null template subject becomes "Hi" before personalisation. Each
                            // Replace swaps every occurrence of its tag; when a contact field is
                            // null, String.Replace removes the tag instead, so "Hello
                            // [first_name]" with no first name becomes "Hello ".
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            message.Subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            // The plain-text part is made from the template's HTML by StripHtml
                            // before the tags are replaced, so a tag is personalised in the text
                            // part only if it is still present after stripping.
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            // The HTML part gets the same four replacements as the subject and the
                            // text part, in the same order.
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                // [unsubscribe_tag] is replaced only while the l_unsubsribefeature
                                // setting is true; otherwise the tag stays in both parts as
                                // written. GetUnsubscribeLink is called once for each part with
                                // the same arguments.
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build and attach the open tracking image code, as for a single template
                            if (Settings.Default.l_opentracking == true && Settings.Default.enableOpenTracking)
                            {
                                // The tracking code is appended to the end of the HTML only, after
                                // the subject has been personalised, and receives that final
                                // subject and the chosen template's Id. On this Gmail path it
                                // needs both l_opentracking and enableOpenTracking, and passes
                                // "Gmail" where the SMTP path passes the server address.
                                personalizedHtmlBody += _helpers.GenerateOpenTrackingImageCode("Gmail", deliveryService.Id, (int)deliveryService.ServiceType, er.Id, er.EmailAddress, campaign.ListId, campaign.Id, subject, emailTemplate.Id);
                            }
                            //build email message
                            var b = new BodyBuilder
                            {
                                TextBody = personalizedTextBody,
                                HtmlBody = personalizedHtmlBody
                            };
                            // BodyBuilder with both TextBody and HtmlBody yields a
                            // multipart/alternative body with the text and HTML versions; it
                            // replaces the previous recipient's body.
                            message.Body = b.ToMessageBody();
                        }
                        else
                        {
                            //only one template no random choice needed
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[0].TemplateId);
                            // Reached with exactly one template, or with none, in which case the
                            // indexing on the previous line has already thrown. The steps below
                            // match the random branch; only the template choice and the order of
                            // two log records differ.
                            var subject = emailTemplate.Subject ?? "Hi";
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);
                            //personalising subject
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            message.Subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build email message
                            if (Settings.Default.l_opentracking == true && Settings.Default.enableOpenTracking)
                            {
                                //build and attach the open tracking image code
                                var imgSource = _helpers.GenerateOpenTrackingImageCode("Gmail", deliveryService.Id, (int)deliveryService.ServiceType, er.Id, er.EmailAddress, campaign.ListId, campaign.Id, subject, emailTemplate.Id);
                                // Same tracking rule as the random branch: both settings must be
                                // true, and the code goes after the personalised HTML.
                                personalizedHtmlBody += imgSource;
                            }
                            var b = new BodyBuilder
                            {
                                TextBody = personalizedTextBody,
                                HtmlBody = personalizedHtmlBody
                            };
                            message.Body = b.ToMessageBody();
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sending Email to: " + er.EmailAddress + "...", false, emailListThreadCounter);
                        //delegate to smtp class to try sending the email
                        var gmailWrapper = new GmailWrapper();
                        // Simulation mode runs every step except the actual Send: the message is
                        // built, the connection is checked or restored, and the recipient is still
                        // recorded as sent and counted.
                        if (campaign.SimulationMode == true)
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email (Simulation)...", false, emailListThreadCounter);
                            // Even a simulated send needs a live, authenticated client; a lost
                            // connection is restored the same way as for a real send, and a
                            // failure stops the whole campaign.
                            if (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == true)
                            {
                                _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
                                //add to total emails sent of this whole campaign
                                Interlocked.Increment(ref TotalEmailSentCount);
                            }
                            else
                            {
                                //try connect again and retry.
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "SMTP Connection Lost, Trying to connect again...", false, emailListThreadCounter);
                                // The Gsuite settings for this delivery service are read again
                                // from the database each time a reconnection is needed.
                                var gsuite = _smtpDb.GetGsuiteServiceByParentId(deliveryService.Id);
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Refreshing Google Access Token...", false, emailListThreadCounter);
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connecting...", false, emailListThreadCounter);
                                // .Result blocks this sending thread until the asynchronous
                                // connect finishes. Success is judged by the
                                // isConnectedAndAuthenticated checks that follow.
                                var connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryService, gmailSmtpClient).Result;
                                var connectionStopWatch = new Stopwatch();
                                connectionStopWatch.Start();
                                // Retries about once a second: each pass reconnects, then gives up
                                // once more than 60 seconds have passed since the stopwatch
                                // started, so a dead service holds this thread for roughly a
                                // minute plus the time the connect calls take.
                                while (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == false)
                                {
                                    connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryService, gmailSmtpClient).Result;
                                    if (connectionStopWatch.Elapsed.TotalSeconds > 60)
                                    {
                                        connectionStopWatch.Stop();
                                        break;
                                    }

                                    Thread.Sleep(1000);
                                }
                                // Decided by the client's state after the loop, so a loop that
                                // broke on the timeout still counts as success if its last attempt
                                // connected.
                                if (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == true)
                                {
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connected Again!", false, emailListThreadCounter);
                                    _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent (Simulation)!", false, emailListThreadCounter);
                                    //add to total emails sent of this whole campaign
                                    Interlocked.Increment(ref TotalEmailSentCount);
                                }
                                else
                                {
                                    // A connection that could not be restored stops the whole
                                    // campaign, not only this thread; StopCampaign sets
                                    // BreakCampaign, which the other threads check before their
                                    // next recipient.
                                    StopCampaign("Connection Failed!", true, campaign.Id, emailListThreadCounter);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email...", false, emailListThreadCounter);
                            // Real send path: the message goes out at once on a live,
                            // authenticated client; otherwise the client is reconnected below and
                            // one more send is tried.
                            if (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == true)
                            {
                                try
                                {
                                    //send email with mailkit client
                                    gmailSmtpClient.Send(message);
                                    // The sent record and the counter are written only after Send
                                    // returns without an exception, so a message that fails to
                                    // send is never counted.
                                    _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent Successfully", false, emailListThreadCounter);
                                    //add to total emails sent of this whole campaign
                                    Interlocked.Increment(ref TotalEmailSentCount);
                                }
                                catch (Exception ex)
                                {
                                    // Any Send failure, including a rejection by the server, stops
                                    // the whole campaign instead of skipping this recipient; the
                                    // return leaves through the finally block, which releases this
                                    // thread.
                                    StopCampaign("Error Sending Email!" + ex.Message, true, campaign.Id, emailListThreadCounter);
                                    
                                    return;
                                }
                            }
                            else
                            {
                                //connect to gmail
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "SMTP Connection Lost, Trying to connect again...", false, emailListThreadCounter);
                                var gsuite = _smtpDb.GetGsuiteServiceByParentId(deliveryService.Id);
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Refreshing Google Access Token...", false, emailListThreadCounter);
                                var connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryService, gmailSmtpClient).Result;
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connecting...", false, emailListThreadCounter);
                                var connectionStopWatch = new Stopwatch();
                                connectionStopWatch.Start();
                                // Same retry rule as in simulation: about one attempt per second
                                // until connected or until more than 60 seconds have passed.
                                while (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == false)
                                {
                                    connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryService, gmailSmtpClient).Result;
                                    if (connectionStopWatch.Elapsed.TotalSeconds > 60)
                                    {
                                        connectionStopWatch.Stop();
                                        break;
                                    }

                                    Thread.Sleep(1000);
                                }
                                if (gmailWrapper.isConnectedAndAuthenticated(gmailSmtpClient) == true)
                                {
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connected Again!", false, emailListThreadCounter);
                                    //send email with mailkit client
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email Again...", false, emailListThreadCounter);
                                    try
                                    {
                                        // Only one send attempt follows a reconnection; a failure
                                        // here stops the campaign just like a failure on the first
                                        // attempt.
                                        gmailSmtpClient.Send(message);
                                        _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent Successfully", false, emailListThreadCounter);
                                        //add to total emails sent of this whole campaign
                                        Interlocked.Increment(ref TotalEmailSentCount);
                                    }
                                    catch (Exception ex)
                                    {
                                        StopCampaign("Error Sending Email!" + ex.Message, true, campaign.Id, emailListThreadCounter);
                                        
                                        return;
                                    }
                                }
                                else
                                {
                                    // Ends this thread and the campaign when no connection could
                                    // be restored within the retry window.
                                    StopCampaign("Connection Failed!", false, campaign.Id, emailListThreadCounter);
                                    
                                    return;
                                }

                            }
                        }
                        //pause between two emails...
                        if (campaign.TimePause == -1)
                        {
                            //get random timepause
                            var rnd = new Random();
                            // A TimePause of -1 selects a random pause. Random.Next excludes the
                            // upper bound, so RandomPauseStart 5 and RandomPauseEnd 10 give 5 to 9
                            // seconds; equal bounds give exactly that value, and an end below the
                            // start makes Next throw, which the catch below turns into a stopped
                            // campaign.
                            var randomPause = rnd.Next(campaign.RandomPauseStart, campaign.RandomPauseEnd);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + randomPause + " seconds (Random)", false, emailListThreadCounter);
                            Thread.Sleep(randomPause * 1000);
                        }
                        else
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + campaign.TimePause + " seconds", false, emailListThreadCounter);
                            // Fixed pause in seconds, turned into milliseconds; 0 gives no delay.
                            // The pause also follows the last recipient of the chunk, so a thread
                            // ends one pause after its final send.
                            Thread.Sleep(campaign.TimePause * 1000);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Updating Delivery Service Total Emails Send Count", false, emailListThreadCounter);
                        // The delivery service's running total grows by one per real send only,
                        // and only after the pause has ended.
                        if(campaign.SimulationMode == false)
                        {
                            _smtpDb.IncrementTotalEmailsSent(1, deliveryService.Id);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Email Sending Process Finished", false, emailListThreadCounter);
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building, sending or pausing for this recipient
                        // lands here. The thread number and recipient are logged, the message is
                        // stored under SC001 in the error log, the campaign is stopped for all
                        // threads, and break leaves the loop so the finally block runs.
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Error in Thread: " + emailListThreadCounter, false);
                        _errorLogDb.RecordErrorLogRecord("SC001", ex.Message);
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "ERROR: " + ex.Message, true, emailListThreadCounter);
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "ERROR At Email: " + er.EmailAddress, true, emailListThreadCounter);
                        StopCampaign("ERROR: " + ex.Message, true, campaign.Id, emailListThreadCounter);
                        break;
                    }
                }
            }
            catch
            {
                //isolate all exception to not break thread...
            }
            finally
            {
                // Runs on every exit: the end of the list, any return above, or an exception.
                // Exceptions that escape the per-recipient catch are swallowed by the empty catch
                // above, so they do not end this thread unhandled. Removing the thread number here
                // is what lets the monitoring loop in StartCampaignThread end once all threads are
                // done.
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Releasing Thread:" + emailListThreadCounter, false, emailListThreadCounter);
                StopActiveThread(emailListThreadCounter);
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
            }
        }

        /// <summary>
        /// Use smtpserver wrapper to connect and send email.
        /// </summary>
        /// <param name="campaign">campaign to use</param>
        /// <param name="emailList">list of emails to send</param>
        /// <param name="deliveryService">delivery service wrapper</param>
        /// <param name="smtpClient">connected smtp client to use for sending</param>
        /// <param name="emailListThreadCounter">thread no for log monitoring</param>
        private void Single_StartSending_SMTP(DbWrapperCampaigns.Campaign campaign, IEnumerable<EmailRecord> emailList, DeliveryService deliveryService, MailKit.Net.Smtp.SmtpClient smtpClient, int emailListThreadCounter)
        {
            // Same per-recipient flow as the Gmail path. The differences are the connection
            // checks, which read IsConnected and IsAuthenticated on the MailKit client directly,
            // the reconnect through SmtpServerWrapper.ConnectClient, and open tracking that needs
            // only one setting.
            try
            {
                AddNewActiveThread(emailListThreadCounter);
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false, emailListThreadCounter);
                var message = new MimeMessage();
                var recipients = emailList as EmailRecord[] ?? emailList.ToArray();
                foreach (var er in recipients)
                {
                    try
                    {
                        //campaign suspended flag check
                        var stopThisCampaign = _campaignsDb.GetCampaign(campaign.Id).StopFlag;
                        // Read fresh for every recipient, so a stop request stored in the database
                        // takes effect before the next message is built.
                        if (stopThisCampaign == true)
                        {
                            _campaignsDb.UpdateCampaignStoppingFlag(true, campaign.Id);
                            StopCampaign("Campaign Stopped By User", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        //check global campaign stop signal
                        if (BreakCampaign)
                        {
                            StopCampaign("Error In Campaign! Check Logs", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Building Message...", false, emailListThreadCounter);
                        message.To.Clear();
                        message.From.Clear();
                        message.ReplyTo.Clear();
                        // Addresses and headers from the previous recipient are dropped before
                        // this recipient's values are set.
                        message.Headers.Clear();
                        message.From.Add(new MailboxAddress(deliveryService.FromName, deliveryService.FromAddress));
                        message.To.Add(new MailboxAddress("", er.EmailAddress));
                        message.ReplyTo.Add(new MailboxAddress(deliveryService.FromName, deliveryService.ReplyTo));

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Checking Custom Headers...", false, emailListThreadCounter);
                        var cheaderList = _campaignsDb.GetCampaignHeaders(campaign.Id);
                        var campaignHeaders = cheaderList as DbWrapperCampaigns.CampaignHeaders[] ?? cheaderList.ToArray();
                        if (campaignHeaders.Any())
                        {
                            foreach (var item in campaignHeaders)
                            {
                                // Headers with repeated names are all appended to the message.
                                message.Headers.Add(item.Name, item.Value);
                            }
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Build The Message Template", false, emailListThreadCounter);
                        var templates = _campaignsDb.GetCampaignTemplates(campaign.Id);
                        var allTemplates = templates as DbWrapperCampaigns.CampaignTemplate[] ?? templates.ToArray();
                        // A random template per recipient when there are several; with none at
                        // all, the else branch throws on allTemplates[0] and the catch below stops
                        // the campaign.
                        if (allTemplates.Count() > 1)
                        {
                            //pick random template
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pick Random Template", false, emailListThreadCounter);
                            var rnd = new Random();
                            // Next(0, count) gives an index from 0 to count minus one; a fresh
                            // Random is made for each recipient.
                            var templateIndex = rnd.Next(0, allTemplates.Count());
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[templateIndex].TemplateId);
                            // A null subject falls back to "Hi"; a null contact field removes its
                            // tag, because String.Replace treats a null replacement as empty.
                            var subject = emailTemplate.Subject ?? "Hi";
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            //personalising subject
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            message.Subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build and attach the open tracking image code, as for a single template
                            if (Settings.Default.l_opentracking == true)
                            {
                                // The tracking code gets the SMTP server's address, looked up from
                                // the database for every recipient, and only the l_opentracking
                                // setting is checked on this path.
                                var serverAddress = _smtpDb.GetSmtpServerByParentId(deliveryService.Id).ServerAddress;
                                personalizedHtmlBody += _helpers.GenerateOpenTrackingImageCode(serverAddress, deliveryService.Id, (int)deliveryService.ServiceType, er.Id, er.EmailAddress, campaign.ListId, campaign.Id, subject, emailTemplate.Id);
                            }
                            //build email message
                            var b = new BodyBuilder
                            {
                                TextBody = personalizedTextBody,
                                HtmlBody = personalizedHtmlBody
                            };
                            message.Body = b.ToMessageBody();
                        }
                        else
                        {
                            //only one template no random choice needed
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[0].TemplateId);
                            // One template, or none when the previous line has thrown; the
                            // personalisation below is the same as in the random branch.
                            var subject = emailTemplate.Subject ?? "Hi";
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);
                            //personalising subject
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            message.Subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build email message
                            if (Settings.Default.l_opentracking == true)
                            {
                                //build and attach the open tracking image code
                                var serverAddress = _smtpDb.GetSmtpServerByParentId(deliveryService.Id).ServerAddress;
                                // Same tracking rule as the random branch: the server address is
                                // looked up, and the code is built with the final subject.
                                var imgSource = _helpers.GenerateOpenTrackingImageCode(serverAddress, deliveryService.Id, (int)deliveryService.ServiceType, er.Id, er.EmailAddress, campaign.ListId, campaign.Id, subject, emailTemplate.Id);
                                // Appended after the personalised HTML, so it follows all template
                                // content.
                                personalizedHtmlBody += imgSource;
                            }
                            var b = new BodyBuilder
                            {
                                TextBody = personalizedTextBody,
                                HtmlBody = personalizedHtmlBody
                            };
                            message.Body = b.ToMessageBody();
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sending Email to: " + er.EmailAddress + "...", false, emailListThreadCounter);
                        //delegate to smtp class to try sending the email
                        var smtpWrapper = new SmtpServerWrapper();
                        // Simulation still needs a connected, authenticated client; only the Send
                        // call is skipped.
                        if (campaign.SimulationMode == true)
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email (Simulation)...", false, emailListThreadCounter);
                            if (smtpClient.IsConnected && smtpClient.IsAuthenticated)
                            {
                                _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
                                //add to total emails sent of this whole campaign
                                Interlocked.Increment(ref TotalEmailSentCount);
                            }
                            else
                            {
                                //try connect again and retry.
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "SMTP Connection Lost, Trying to connect again...", false, emailListThreadCounter);
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email Again (Simulation)...", false, emailListThreadCounter);
                                var connectionStopWatch = new Stopwatch();
                                connectionStopWatch.Start();
                                // Keeps trying while the client is not both connected and
                                // authenticated. Each pass reloads the server settings from the
                                // database; a non-null ConnectClient result ends the loop at once,
                                // and more than 60 seconds since the stopwatch started ends it as
                                // a failure.
                                while (smtpClient != null && (!smtpClient.IsAuthenticated || !smtpClient.IsConnected))
                                {
                                    var smtpServer = _smtpDb.GetSmtpServerByParentId(deliveryService.Id);
                                    // ConnectClient connects and logs in this same client, or
                                    // gives null when the attempt failed; the client is kept for
                                    // the next attempt and for the later recipients.
                                    if (smtpWrapper.ConnectClient(smtpServer, deliveryService, smtpClient) != null)
                                    {
                                        break;
                                    }

                                    // The timeout check comes after each attempt, so an attempt
                                    // begun just before the 60 seconds run out can still succeed.
                                    if (connectionStopWatch.Elapsed.TotalSeconds > 60)
                                    {
                                        connectionStopWatch.Stop();
                                        break;
                                    }

                                    Thread.Sleep(1000);
                                }
                                // The outcome is read from the client itself rather than from
                                // which break ended the loop.
                                if (smtpClient != null && smtpClient.IsConnected && smtpClient.IsAuthenticated)
                                {
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connected Again!", false, emailListThreadCounter);
                                    _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent (Simulation)!", false, emailListThreadCounter);
                                    //add to total emails sent of this whole campaign
                                    Interlocked.Increment(ref TotalEmailSentCount);
                                }
                                else
                                {
                                    // No connection within the retry window stops the whole
                                    // campaign.
                                    StopCampaign("Connection Failed!", true, campaign.Id, emailListThreadCounter);

                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Real send: a live client sends at once; otherwise it is reconnected
                            // below and one more send is tried.
                            if (smtpClient.IsConnected && smtpClient.IsAuthenticated)
                            {
                                try
                                {
                                    //send email with mailkit client
                                    smtpClient.Send(message);
                                    // Recorded and counted only after Send completes without
                                    // throwing.
                                    _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent Successfully", false, emailListThreadCounter);
                                    //add to total emails sent of this whole campaign
                                    Interlocked.Increment(ref TotalEmailSentCount);
                                }
                                catch (Exception ex)
                                {
                                    // A failed Send stops the entire campaign; other threads try
                                    // no further recipients once they see BreakCampaign.
                                    StopCampaign("Error Sending Email!" + ex.Message, true, campaign.Id, emailListThreadCounter);
                                   
                                    return;
                                }
                            }
                            else
                            {
                                //connect to smtp
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "SMTP Connection Lost, Trying to connect again...", false, emailListThreadCounter);
                                var connectionStopWatch = new Stopwatch();
                                connectionStopWatch.Start();
                                // Same reconnect loop as the simulation branch: roughly one
                                // attempt a second for about 60 seconds at most.
                                while (smtpClient != null && (!smtpClient.IsAuthenticated || !smtpClient.IsConnected))
                                {
                                    var smtpServer = _smtpDb.GetSmtpServerByParentId(deliveryService.Id);
                                    // A failed attempt gives null and keeps the client for the
                                    // next one.
                                    if (smtpWrapper.ConnectClient(smtpServer, deliveryService, smtpClient) != null)
                                    {
                                        break;
                                    }

                                    if (connectionStopWatch.Elapsed.TotalSeconds > 60)
                                    {
                                        connectionStopWatch.Stop();
                                        break;
                                    }

                                    Thread.Sleep(1000);
                                }
                                if (smtpClient != null && smtpClient.IsConnected && smtpClient.IsAuthenticated)
                                {
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Connected Again!", false, emailListThreadCounter);
                                    //send email with mailkit client
                                    _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email Again...", false, emailListThreadCounter);
                                    try
                                    {
                                        // One send attempt after reconnecting; its failure also
                                        // stops the campaign.
                                        smtpClient.Send(message);
                                        _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent Successfully", false, emailListThreadCounter);
                                        //add to total emails sent of this whole campaign
                                        Interlocked.Increment(ref TotalEmailSentCount);
                                    }
                                    catch (Exception ex)
                                    {
                                        StopCampaign("Error Sending Email!" + ex.Message, true, campaign.Id, emailListThreadCounter);
                                        
                                        return;
                                    }
                                }
                                else
                                {
                                    // Reconnection failed, so the campaign is stopped and this
                                    // thread leaves through its finally block.
                                    StopCampaign("Connection Failed!", false, campaign.Id, emailListThreadCounter);
                                    
                                    return;
                                }

                            }
                        }

                        //pause between two emails...
                        if (campaign.TimePause == -1)
                        {
                            //get random timepause
                            var rnd = new Random();
                            // Random pause from RandomPauseStart inclusive to RandomPauseEnd
                            // exclusive, in seconds; for example 2 and 4 give 2 or 3 seconds.
                            var randomPause = rnd.Next(campaign.RandomPauseStart, campaign.RandomPauseEnd);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + randomPause + " seconds (Random)", false, emailListThreadCounter);
                            Thread.Sleep(randomPause * 1000);
                        }
                        else
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + campaign.TimePause + " seconds", false, emailListThreadCounter);
                            // Fixed pause; a negative TimePause other than -1 gives a negative
                            // millisecond value, which makes Thread.Sleep throw and so stops the
                            // campaign through the catch below.
                            Thread.Sleep(campaign.TimePause * 1000);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Updating Delivery Service Total Emails Send Count", false, emailListThreadCounter);
                        // Only real sends raise the delivery service's total; simulated sends
                        // reach only the campaign records.
                        if(campaign.SimulationMode == false)
                        {
                            _smtpDb.IncrementTotalEmailsSent(1, deliveryService.Id);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Email Sending Process Finished", false, emailListThreadCounter);
                    }
                    catch (Exception ex)
                    {
                        // Records the error under SC001 and in this thread's sending log, then
                        // stops the campaign and leaves the loop.
                        _errorLogDb.RecordErrorLogRecord("SC001", ex.Message);
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "ERROR: " + ex.Message, true, emailListThreadCounter);
                        StopCampaign("ERROR: " + ex.Message, true, campaign.Id, emailListThreadCounter);
                        break;
                    }
                }
            }
            catch
            {
                //isolate all exception to not break thread...
            }
            finally
            {
                // Always runs, also after a return or break above, and removes this thread's
                // number so the monitoring loop can finish.
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Releasing Thread:" + emailListThreadCounter, false, emailListThreadCounter);
                StopActiveThread(emailListThreadCounter);
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
            }



        }

        /// <summary>
        /// Use postal to send with http api.
        /// </summary>
        /// <param name="campaign">Campaign to use</param>
        /// <param name="postalService">Postal service settings</param>
        /// <param name="emailList">list of emailrecords to send to</param>
        /// <param name="deliveryService">deliveryservice container</param>
        /// <param name="emailListThreadCounter">no for logging purpose</param>
        private void Single_StartSending_Postal(DbWrapperCampaigns.Campaign campaign, PostalService postalService, IEnumerable<EmailRecord> emailList, DeliveryService deliveryService, int emailListThreadCounter)
        {
            // Postal sends over an HTTP API, so this loop has no client or connection to manage;
            // it builds a request object for each recipient and hands it to
            // PostalWrapper.SendEmail.
            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Thread Created with ID:" + emailListThreadCounter, false, emailListThreadCounter);
            // Registered before the try; the finally block removes it on every exit.
            AddNewActiveThread(emailListThreadCounter);
            try
            {
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false, emailListThreadCounter);
                // One PostalJsonObject is reused; each field set below is reassigned per recipient
                // and the headers table is replaced, so no value carries over from the previous
                // recipient.
                var email = new PostalWrapper.PostalJsonObject();
                var recipients = emailList as EmailRecord[] ?? emailList.ToArray();
                foreach (var er in recipients)
                {
                    try
                    {
                        //campaign suspended flag check
                        var stopThisCampaign = _campaignsDb.GetCampaign(campaign.Id).StopFlag;
                        // Same database stop-flag check as the other paths, once per recipient.
                        if (stopThisCampaign == true)
                        {
                            _campaignsDb.UpdateCampaignStoppingFlag(true, campaign.Id);
                            StopCampaign("Campaign Stopped By User", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        //check global campaign stop signal
                        if (BreakCampaign)
                        {
                            StopCampaign("Error In Campaign! Check Logs", false, campaign.Id, emailListThreadCounter);
                            return;
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Building Message...", false, emailListThreadCounter);
                        // The from field is built as "Name <address>"; the sender field takes the
                        // bare address.
                        email.from = deliveryService.FromName + " <" + deliveryService.FromAddress + ">";
                        email.sender = deliveryService.FromAddress;
                        email.reply_to = deliveryService.ReplyTo;
                        // The recipient list is a one-element array, so there is one request per
                        // contact.
                        email.to = new string[] { er.EmailAddress };

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Checking Custom Headers...", false, emailListThreadCounter);
                        var cheaderList = _campaignsDb.GetCampaignHeaders(campaign.Id);
                        var campaignHeaders = cheaderList as DbWrapperCampaigns.CampaignHeaders[] ?? cheaderList.ToArray();
                        // A new Hashtable per recipient. Hashtable.Add throws on a duplicate key,
                        // so two campaign headers with the same name make this recipient fail, and
                        // the catch below stops the campaign; the MIME paths accept such
                        // duplicates.
                        email.headers = new Hashtable();
                        if (campaignHeaders.Any())
                        {
                            foreach (var item in campaignHeaders)
                            {
                                email.headers.Add(item.Name, item.Value);
                            }
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Build The Message Template", false, emailListThreadCounter);
                        var templates = _campaignsDb.GetCampaignTemplates(campaign.Id);
                        var allTemplates = templates as DbWrapperCampaigns.CampaignTemplate[] ?? templates.ToArray();
                        // Template choice as on the other paths; no open tracking code is added on
                        // the Postal path, only the unsubscribe tag is handled.
                        if (allTemplates.Count() > 1)
                        {
                            //pick random template
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pick Random Template", false, emailListThreadCounter);
                            var rnd = new Random();
                            var templateIndex = rnd.Next(0, allTemplates.Count());
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[templateIndex].TemplateId);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            //personalising subject
                            var subject = emailTemplate.Subject ?? "Hi";
                            // Same subject rules: "Hi" when the template has none, and a null
                            // contact field deletes its tag.
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            email.subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build email message
                            email.plain_body = personalizedTextBody;
                            // The text and HTML versions go into separate request fields instead
                            // of a MIME body.
                            email.html_body = personalizedHtmlBody;
                        }
                        else
                        {
                            //only one template no random choice needed
                            var emailTemplate = _templateDb.GetTemplateById(allTemplates[0].TemplateId);
                            // A single template, or none, in which case indexing the empty
                            // template list on the previous line has already thrown.
                            var subject = emailTemplate.Subject ?? "Hi";
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Template Selected: " + emailTemplate.TemplateName, false, emailListThreadCounter);
                            //personalising subject
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Personalizing...", false, emailListThreadCounter);
                            subject = subject.Replace("[email]", er.EmailAddress);
                            subject = subject.Replace("[first_name]", er.FirstName);
                            subject = subject.Replace("[last_name]", er.LastName);
                            subject = subject.Replace("[website]", er.WebSite);
                            email.subject = subject;
                            //personalising email text
                            var personalizedTextBody = _helpers.StripHtml(emailTemplate.HtmlBody);
                            personalizedTextBody = personalizedTextBody.Replace("[email]", er.EmailAddress);
                            personalizedTextBody = personalizedTextBody.Replace("[first_name]", er.FirstName);
                            personalizedTextBody = personalizedTextBody.Replace("[last_name]", er.LastName);
                            personalizedTextBody = personalizedTextBody.Replace("[website]", er.WebSite);
                            //personalising email body
                            var personalizedHtmlBody = emailTemplate.HtmlBody;
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[email]", er.EmailAddress);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[first_name]", er.FirstName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[last_name]", er.LastName);
                            personalizedHtmlBody = personalizedHtmlBody.Replace("[website]", er.WebSite);
                            //personalising unsubscribe link only if the user is enabled this feature
                            if (Settings.Default.l_unsubsribefeature == true)
                            {
                                personalizedHtmlBody = personalizedHtmlBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                                personalizedTextBody = personalizedTextBody.Replace("[unsubscribe_tag]", _helpers.GetUnsubscribeLink(er.Id, er.EmailAddress, campaign.ListId, campaign.Id));
                            }
                            //build email message
                            email.plain_body = personalizedTextBody;
                            email.html_body = personalizedHtmlBody;
                        }

                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sending Email to: " + er.EmailAddress + "...", false, emailListThreadCounter);
                        //delegate to postalwrapper send
                        var postalWrapper = new PostalWrapper();
                        // Simulation on Postal makes no call at all: the recipient is recorded as
                        // sent and counted straight away.
                        if (campaign.SimulationMode == true)
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Try Sending Email (Simulation)...", false, emailListThreadCounter);
                            _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
                            //add to total emails sent of this whole campaign
                            Interlocked.Increment(ref TotalEmailSentCount);
                        }
                        else
                        {
                            // SendEmail returns a string; exactly "OK" means success, and anything
                            // else is appended to the stop message, so one failed request stops
                            // the whole campaign.
                            var sendResponse = postalWrapper.SendEmail(deliveryService, postalService, er.EmailAddress, email);
                            if (sendResponse == "OK")
                            {
                                _campaignsLogDb.AddCampaignSentRecord(campaign.Id, er.Id, er.EmailAddress, emailListThreadCounter.ToString());
                                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Sent Successfully", false, emailListThreadCounter);
                                //add to total emails sent of this whole campaign
                                Interlocked.Increment(ref TotalEmailSentCount);
                            }
                            else
                            {
                                StopCampaign("Error Sending Email!" + sendResponse, true, campaign.Id, emailListThreadCounter);
                              
                                return;
                            }
                        }
                        //pause between two emails...
                        if (campaign.TimePause == -1)
                        {
                            //get random timepause
                            var rnd = new Random();
                            // Same pause rules as the other paths: -1 picks a random number of
                            // seconds below RandomPauseEnd, and other values are used as they are.
                            var randomPause = rnd.Next(campaign.RandomPauseStart, campaign.RandomPauseEnd);
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + randomPause + " seconds (Random)", false, emailListThreadCounter);
                            Thread.Sleep(randomPause * 1000);
                        }
                        else
                        {
                            _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Pausing: " + campaign.TimePause + " seconds", false, emailListThreadCounter);
                            Thread.Sleep(campaign.TimePause * 1000);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Updating Delivery Service Total Emails Send Count", false, emailListThreadCounter);
                        // The service total grows only for real sends.
                        if(campaign.SimulationMode == false)
                        {
                            _smtpDb.IncrementTotalEmailsSent(1, deliveryService.Id);
                        }
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Email Sending Process Finished", false, emailListThreadCounter);
                    }
                    catch (Exception ex)
                    {
                        // Records SC001, logs the message for this thread, stops the campaign for
                        // every thread and leaves the loop.
                        _errorLogDb.RecordErrorLogRecord("SC001", ex.Message);
                        _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "ERROR: " + ex.Message, true, emailListThreadCounter);
                        StopCampaign("ERROR: " + ex.Message, true, campaign.Id, emailListThreadCounter);
                        break;
                    }
                }
            }
            catch
            {
                //isolate all exception to not break thread...
            }
            finally
            {
                // Releases this thread's entry on every exit, including the returns above.
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Releasing Thread:" + emailListThreadCounter, false, emailListThreadCounter);
                StopActiveThread(emailListThreadCounter);
                _campaignsLogDb.AddCampaignSendingLogRecord(campaign.Id, "Done!", false, emailListThreadCounter);
            }


        }

        /// <summary>
        /// Splits the list into consecutive runs of chunkSize contacts, keeping their order; only
        /// the last run can be shorter. For 10 contacts and size 3 the ranges are 0-2, 3-5, 6-8 and
        /// 9, so four chunks. An empty list gives no chunks.
        /// </summary>
        private static List<List<EmailRecord>> SplitIntoChunks(List<EmailRecord> list, int chunkSize)
        {

            var result = new List<List<EmailRecord>>();
            // Callers pass a contact count divided by a number of services or threads, which is 0
            // when there are fewer contacts than that number; raising it to 1 gives one contact
            // per chunk, where a step of 0 would never advance i.
            if (chunkSize < 1)
            {
                chunkSize = 1;
            }

            var i = 0;
            while (i < list.Count)
            {
                // Takes the full chunk size unless fewer contacts remain; with 10 contacts and
                // size 3, i = 9 leaves 1, so the last chunk holds 1 contact.
                var size = ((list.Count - i) > chunkSize) ? chunkSize : list.Count - i;
                // GetRange returns a shallow copy, so each chunk is its own list of the same
                // record objects.
                result.Add(list.GetRange(i, size));
                i += chunkSize;
            }

            return result;
        }
        /// <summary>
        /// Stops the run for every thread at once: sets the shared BreakCampaign flag, which each
        /// sending loop checks before its next recipient, writes the message to this thread's
        /// sending log, sets campaign status 4 and empties the active-thread list. A send or pause
        /// already under way is not interrupted.
        /// </summary>
        private void StopCampaign(string logMessage, bool isError, int campaignId, int threadCounter)
        {
            BreakCampaign = true;
            _campaignsLogDb.AddCampaignSendingLogRecord(campaignId, logMessage, isError, threadCounter);
            // Status 4 is also the value StartCampaignThread reads back at the end to log
            // "Campaign Stopped after".
            _campaignsDb.UpdateCampaignStatus(4, campaignId);
            // Emptying the list lets the monitoring loop in StartCampaignThread end without
            // waiting for the remaining threads to reach their finally blocks.
            stopAllThreads();
        }

        /// <summary>
        /// Starts one sending thread for one chunk of contacts on one delivery service, used when
        /// the campaign has several services. Gmail and SMTP services first get a freshly connected
        /// client and no thread if that fails; Postal starts directly. Each started thread raises
        /// _totalRotationCampaignThreads and rewrites the campaign's thread count. A service type
        /// matching none of the three branches starts and logs nothing.
        /// </summary>
        private void CreateRotationThread(IEnumerable<EmailRecord> targetEmailList, DeliveryService deliveryService, DbWrapperCampaigns.Campaign campaign, int emailListThreadCounter)
        {
            // Casts the first open form of the application to MainFrm and throws if it is another
            // type. The form is used only to refresh the campaign status when a connection fails.
            var frm = (MainFrm)Application.OpenForms[0];
            // Both arrays hold the same contacts; the Gmail thread gets emailList, the SMTP and
            // Postal threads get emailRecords.
            var emailList = targetEmailList as EmailRecord[] ?? targetEmailList.ToArray();
            var emailRecords = targetEmailList as EmailRecord[] ?? emailList.ToArray();
            if (deliveryService.ServiceType == DeliveryServiceType.Gmail)
            {
                //connect to gmail
                var gmailWrapper = new GmailWrapper();
                var gsuite = _smtpDb.GetGsuiteServiceByParentId(deliveryService.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Ready", false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                var gmailClient = new MailKit.Net.Smtp.SmtpClient();
                // Blocks on the asynchronous connect; success is judged by the client's state on
                // the next line. A new client is made for each rotation thread, so threads never
                // share one.
                var connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryService, gmailClient).Result;
                if (gmailWrapper.isConnectedAndAuthenticated(gmailClient) == true)
                {
                    // The lambda captures this call's parameters and locals, so the thread keeps
                    // this chunk and this service even though CreateRotationThread is called again
                    // for the next chunk.
                    var t = new Thread(() => Single_StartSending_Gmail(campaign, emailList, deliveryService, gmailClient, emailListThreadCounter));
                    t.Start();
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + deliveryService.FriendlyName + " : " + emailRecords.Count().ToString() + " contacts", false);
                    // Only successful starts are counted, and the running count is written to the
                    // campaign after each one.
                    _totalRotationCampaignThreads += 1;
                    _campaignsDb.UpdateCampaignThreadCount(campaign.Id, _totalRotationCampaignThreads);
                }
                else
                {
                    // A failed connection sets BreakCampaign and status 4 and returns from this
                    // method only. StartCampaignThread still goes on to later chunks, whose
                    // threads see BreakCampaign at their first recipient and stop, as do threads
                    // started earlier.
                    BreakCampaign = true;
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Connection Failed, Please Check Your Delivery Service!", false);
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Operation Stopped", false);
                    _campaignsDb.UpdateCampaignStatus(4, campaign.Id);
                    //refresh the UI rightaway
                    frm.refreshCampaignStatus(true);
                    return;
                }

            }
            if (deliveryService.ServiceType == DeliveryServiceType.Smtp)
            {
                //connect to smtp server
                var smtpWrapper = new SmtpServerWrapper();
                var smtpServer = _smtpDb.GetSmtpServerByParentId(deliveryService.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Ready", false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                var smtpClient = new MailKit.Net.Smtp.SmtpClient();
                // ConnectClient returns the connected client, or null on failure; the thread is
                // given the returned client.
                var connectedSmtpClient = smtpWrapper.ConnectClient(smtpServer, deliveryService, smtpClient);
                if (connectedSmtpClient != null)
                {
                    var t = new Thread(() => Single_StartSending_SMTP(campaign, emailRecords, deliveryService, connectedSmtpClient, emailListThreadCounter));
                    t.Start();
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + deliveryService.FriendlyName + " : " + emailRecords.Count().ToString() + " contacts", false);
                    _totalRotationCampaignThreads += 1;
                    _campaignsDb.UpdateCampaignThreadCount(campaign.Id, _totalRotationCampaignThreads);
                }
                else
                {
                    BreakCampaign = true;
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Connection Failed, Please Check Your Delivery Service!", false);
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Operation Stopped", false);
                    _campaignsDb.UpdateCampaignStatus(4, campaign.Id);
                    //refresh the UI rightaway
                    frm.refreshCampaignStatus(true);
                    return;
                }
            }
            // Postal needs no connection, so its thread always starts; the Postal settings are
            // read once here and passed to that thread.
            if (deliveryService.ServiceType == DeliveryServiceType.Postal)
            {
                //no starting to check as it is simple http api call
                var postalService = _smtpDb.GetPostalServiceByParentId(deliveryService.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service: " + deliveryService.FriendlyName, false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Ready", false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                var t = new Thread(() => Single_StartSending_Postal(campaign, postalService, emailRecords, deliveryService, emailListThreadCounter));
                t.Start();
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + deliveryService.FriendlyName + " : " + emailRecords.Count().ToString() + " contacts", false);
                // Counted the same way as the Gmail and SMTP starts.
                _totalRotationCampaignThreads += 1;
                _campaignsDb.UpdateCampaignThreadCount(campaign.Id, _totalRotationCampaignThreads);
            }
        }

        /// <summary>
        /// Runs a whole campaign and returns only when it is over: logs the options, divides the
        /// contacts among sending threads, polls until no thread is registered as active, then
        /// writes progress, finish time, elapsed time and status. With several delivery services
        /// the contacts are divided among the services; with one, they are divided into about
        /// Settings.Default.EmailsPerBatch chunks, all sent through that service.
        /// </summary>
        public void StartCampaignThread(DbWrapperCampaigns.Campaign campaign)
        {
            //creating thread for new campaign
            CampaignLive = true;
            // Cleared at the start so a stop from an earlier run on this instance does not end the
            // new threads at their first recipient.
            BreakCampaign = false;
            //Measure Sending Duration
            var sendingStopWatch = new Stopwatch();
            sendingStopWatch.Start();

            // Fetched before the try so the finally block can always use it; if the first open
            // form is not a MainFrm, the cast throws here and neither the campaign work nor the
            // clean-up below runs.
            var frm = (MainFrm)Application.OpenForms[0];

            try
            {
                _campaignsDb.UpdateCampaignStartTime(campaign.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Started!", false);
                //get campaign options
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Setting Campaign Options...", false);
                // EmailsPerBatch affects the split only when a single delivery service is
                // selected. The split itself is chosen by the number of services further down;
                // SmtpRotation here only decides whether the threads line is logged.
                var emailsPerBatch = Settings.Default.EmailsPerBatch;
                var smtpRotation = campaign.SmtpRotation;
                if (smtpRotation == false)
                {
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads Per Campaign: " + emailsPerBatch, false);
                }

                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Rotation Enabled: " + smtpRotation, false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Simulation Mode: " + campaign.SimulationMode, false);
                if (campaign.TimePause == -1)
                {
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Time pause: Random ( " + campaign.RandomPauseStart + " - " + campaign.RandomPauseEnd + " ) sec", false);
                }
                else
                {
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Time pause: " + campaign.TimePause + " sec", false);
                }
                //def smtp options
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "----------------------------------", false);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Getting Delivery Services....", false);
                // The service count, not campaign.SmtpRotation, decides between the multi-service
                // split and the single-service split. The single-service branch reads
                // deliveryServices[0], so it relies on at least one service being selected.
                var deliveryServices = _campaignsDb.GetCampaignDeliveryServices(campaign.Id);
                var deliveryServiceCount = deliveryServices.Count;
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Done! " + deliveryServiceCount + " Delivery Services Selected", false);
                //create smtp threads and start sending emails...
                if (deliveryServiceCount > 1)
                {
                    // Reset here because CreateRotationThread adds to it for each thread it
                    // starts.
                    _totalRotationCampaignThreads = 0;
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Preparing Email List...", false);
                    var campaignEmails = _listsDb.GetReadyContactsByEmailList(campaign.ListId);
                    var campaignEmailsList = campaignEmails.ToList();
                    // Contacts per service, rounded down: 12 contacts over 3 services gives 4, so
                    // SplitIntoChunks makes 3 chunks of 4. Fewer contacts than services gives 0,
                    // which SplitIntoChunks raises to 1.
                    var emailsPerSmtp = campaignEmailsList.Count / deliveryServiceCount;
                    var splitEmailsList = SplitIntoChunks(campaignEmailsList, emailsPerSmtp);
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Done! Total Recipients: " + campaignEmailsList.Count(), false);
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads To Create: " + splitEmailsList.Count(), false);
                    // Rounding down can leave more chunks than services. 10 contacts over 3
                    // services gives 3, 3, 3 and 1, and the surplus chunk goes to the last
                    // service; 7 contacts over 4 give seven chunks of 1, taking the services
                    // in turn.
                    if (splitEmailsList.Count > deliveryServiceCount)
                    {
                        // Each chunk except the last goes to service i modulo the service count,
                        // and the chunk index i doubles as the thread number.
                        for (var i = 0; i < splitEmailsList.Count - 1; i++)
                        {
                            CreateRotationThread(splitEmailsList[i], deliveryServices[i % deliveryServiceCount], campaign, i);
                        }
                        // The final chunk, usually the short remainder, always goes to the last
                        // service.
                        CreateRotationThread(splitEmailsList[splitEmailsList.Count - 1], deliveryServices[deliveryServices.Count - 1], campaign, splitEmailsList.Count - 1);

                    }
                    else
                    {
                        // When chunks do not outnumber services, chunk i goes to service i; any
                        // services beyond the chunk count get no thread, as with 2 contacts over 3
                        // services.
                        for (var i = 0; i < splitEmailsList.Count; i++)
                        {
                            CreateRotationThread(splitEmailsList[i], deliveryServices[i], campaign, i);
                        }
                    }
                }
                else
                {
                    //just one smtp selected every smtp thread get the complete distribution list
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Preparing Email List...", false);
                    var splitEmailsList = new List<List<EmailRecord>>();
                    var campaignEmails = _listsDb.GetReadyContactsByEmailList(campaign.ListId);
                    var campaignEmailsList = campaignEmails.ToList();
                    // With EmailsPerBatch 1 the whole list becomes a single chunk and so a single
                    // thread.
                    if (emailsPerBatch == 1)
                    {
                        splitEmailsList.Add(campaignEmailsList);
                    }
                    else
                    {
                        // Contacts per thread, rounded down. 10 contacts with EmailsPerBatch 3
                        // gives 3, and SplitIntoChunks then makes 4 chunks (3, 3, 3, 1), one
                        // thread more than EmailsPerBatch. An EmailsPerBatch of 0 makes this
                        // division throw, which the outer catch handles.
                        var emailsPerSmtp = campaignEmailsList.Count / emailsPerBatch;
                        splitEmailsList = SplitIntoChunks(campaignEmailsList, emailsPerSmtp);
                    }
                    
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Done! Total Recipients: " + campaignEmailsList.Count, false);
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads To Create: " + splitEmailsList.Count, false);
                    // The three ifs below are independent; only the one matching the first
                    // service's type runs, and a type matching none starts no thread, leaving the
                    // monitoring loop with nothing to wait for.
                    _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Preparing: " + deliveryServices[0].FriendlyName, false);

                    if (deliveryServices[0].ServiceType == DeliveryServiceType.Gmail)
                    {
                        //connect to gmail
                        var gmailWrapper = new GmailWrapper();
                        var gsuite = _smtpDb.GetGsuiteServiceByParentId(deliveryServices[0].Id);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Ready", false);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                        // Counts and numbers the started threads; it serves as each thread's
                        // number and, at the end, as the thread count stored on the campaign.
                        int threadCounter = 0;
                        foreach (var emailList in splitEmailsList)
                        {
                            // Copied per iteration because threadCounter changes after the lambda
                            // is created; capturing threadCounter itself could hand the thread a
                            // later value.
                            var counter = threadCounter;
                            //create new client
                            var gmailClient = new MailKit.Net.Smtp.SmtpClient();
                            // Each chunk gets its own client, connected before its thread starts;
                            // the Gsuite settings were read once above and are shared.
                            var connected = gmailWrapper.ConnectAndAuthenticateClient(gsuite, deliveryServices[0], gmailClient).Result;
                            if (gmailWrapper.isConnectedAndAuthenticated(gmailClient) == true)
                            {
                                var t = new Thread(() => Single_StartSending_Gmail(campaign, emailList, deliveryServices[0], gmailClient, counter));
                                t.Start();
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + threadCounter + ": " + emailList.Count + " contacts", false);
                            }
                            else
                            {
                                // A failed connection for any chunk sets BreakCampaign and status
                                // 4 and returns at once. Threads already started for earlier
                                // chunks see BreakCampaign before their next recipient; the return
                                // skips the monitoring loop but still runs the finally block
                                // below.
                                BreakCampaign = true;
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Connection Failed, Please Check Your Delivery Service!", false);
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Operation Stopped", false);
                                _campaignsDb.UpdateCampaignStatus(4, campaign.Id);
                                //refresh the UI rightaway
                                frm.refreshCampaignStatus(true);
                                return;
                            }
                            threadCounter++;
                        }
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads Created: " + threadCounter, false);
                        // Stores the number of threads actually started.
                        _campaignsDb.UpdateCampaignThreadCount(campaign.Id, threadCounter);
                    }

                    if (deliveryServices[0].ServiceType == DeliveryServiceType.Smtp)
                    {
                        //def code to start sending with smtp service...
                        //connect to smtp server
                        var smtpWrapper = new SmtpServerWrapper();
                        var smtpServer = _smtpDb.GetSmtpServerByParentId(deliveryServices[0].Id);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Connected & Ready", false);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                        int threadCounter = 0;
                        foreach (var emailList in splitEmailsList)
                        {
                            var counter = threadCounter;
                            //create new client
                            var smtpClient = new MailKit.Net.Smtp.SmtpClient();
                            // ConnectClient returns null when the connection fails; each chunk
                            // gets its own client.
                            var connectedSmtpClient = smtpWrapper.ConnectClient(smtpServer, deliveryServices[0], smtpClient);
                            if (connectedSmtpClient != null)
                            {
                                var t = new Thread(() => Single_StartSending_SMTP(campaign, emailList, deliveryServices[0], connectedSmtpClient, counter));
                                t.Start();
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + threadCounter + ": " + emailList.Count + " contacts", false);
                            }
                            else
                            {
                                BreakCampaign = true;
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Connection Failed, Please Check Your Delivery Service!", false);
                                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Operation Stopped", false);
                                _campaignsDb.UpdateCampaignStatus(4, campaign.Id);
                                //refresh the UI rightaway
                                frm.refreshCampaignStatus(true);
                                // Same early exit as the Gmail branch: earlier threads stop
                                // through BreakCampaign, and the finally block still runs.
                                return;
                            }
                            threadCounter++;
                        }
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads Created: " + threadCounter, false);
                        _campaignsDb.UpdateCampaignThreadCount(campaign.Id, threadCounter);
                    }

                    if (deliveryServices[0].ServiceType == DeliveryServiceType.Postal)
                    {
                        //no starting to check as it is simple http api call
                        var postalService = _smtpDb.GetPostalServiceByParentId(deliveryServices[0].Id);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Delivery Service Ready", false);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Start Sending Campaign...", false);
                        int threadCounter = 0;
                        foreach (var emailList in splitEmailsList)
                        {
                            var counter = threadCounter;
                            // Postal threads start without any connection check, one per chunk,
                            // each with its own copied counter.
                            var t = new Thread(() => Single_StartSending_Postal(campaign, postalService, emailList, deliveryServices[0], counter));
                            t.Start();
                            _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Thread " + threadCounter + ": " + emailList.Count + " contacts", false);
                            threadCounter++;
                        }
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Threads Created: " + threadCounter, false);
                        _campaignsDb.UpdateCampaignThreadCount(campaign.Id, threadCounter);
                    }
                }

                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Running...", false);
                // Gives the just-started threads time to register with AddNewActiveThread; a check
                // made before any of them had run would find the list empty and end the loop at
                // once.
                Thread.Sleep(5000);
                // Polls every two seconds while any thread is registered, writing the sent count
                // and progress each time; it also leaves when the sent count equals the campaign's
                // Recipients.
                while (CheckIfAnyThreadIsStillActive())
                {
                    Thread.Sleep(2000);
                    _campaignsDb.UpdateCampaignSentEmails(TotalEmailSentCount, campaign.Id);
                    // Integer percentage, rounded down: 37 sent out of 120 gives 3700 / 120 = 30.
                    var campaignProgress = (TotalEmailSentCount * 100) / campaign.Recipients;
                    _campaignsDb.UpdateCampaignProgress(campaignProgress, campaign.Id);
                    frm.refreshCampaignStatus(false);
                    // Leaves as soon as every recipient is counted, even if threads are still in
                    // their final pause.
                    if (TotalEmailSentCount == campaign.Recipients)
                    {
                        break;
                    }
                }
                //Final update
                _campaignsDb.UpdateCampaignSentEmails(TotalEmailSentCount, campaign.Id);
                // Written once more after the loop so the last sends are included; when Recipients
                // is 0 this division throws and the outer catch marks the campaign with status 4
                // and SC002.
                var finalProgress = (TotalEmailSentCount * 100) / campaign.Recipients;
                _campaignsDb.UpdateCampaignProgress(finalProgress, campaign.Id);

                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Updating Campaign Finish Time...Done", false);
                _campaignsDb.UpdateCampaignFinishTime(campaign.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Calculate Campaign Estimated Time", false);
                sendingStopWatch.Stop();
                // Whole seconds since the stopwatch started at the top of this method, so the
                // figure includes the setup and the initial five-second wait.
                var timeElapsed = (int)sendingStopWatch.Elapsed.TotalSeconds;
                string elapsedTimeString;
                // Over 60 seconds is shown as minutes and seconds: 135 gives "2 minutes and 15
                // seconds"; exactly 60 stays "60 seconds".
                if (timeElapsed > 60)
                {
                    var remainingSeconds = timeElapsed % 60;

                    elapsedTimeString = (timeElapsed / 60).ToString() + " minutes and " + remainingSeconds.ToString() + " seconds";
                }
                else
                {
                    elapsedTimeString = timeElapsed.ToString() + " seconds";
                }
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Update Campaign Status", false);
                // The status is read back from the database because sending threads may have set
                // it to 4 through StopCampaign during the run.
                var campaignCheckStatus = _campaignsDb.GetCampaign(campaign.Id).Status;
                switch (campaignCheckStatus)
                {
                    // Status 1 is changed to 3 and progress set to 100, whatever progress was
                    // computed above.
                    case 1:
                        //campaign is not manually paused by user so mark it as completed.
                        _campaignsDb.UpdateCampaignStatus(3, campaign.Id);
                        _campaignsDb.UpdateCampaignProgress(100, campaign.Id);
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Finished in: " + elapsedTimeString, false);
                        break;
                    // Status 4 keeps its value and only the elapsed time is logged; any other
                    // status leaves the record unchanged.
                    case 4:
                        _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Stopped after: " + elapsedTimeString, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                //mark campaign in error status
                BreakCampaign = true;
                // Any exception in the setup or the monitoring marks the campaign with status 4,
                // logs the message, records SC002, and sets BreakCampaign so that sending threads
                // already running stop before their next recipient.
                _campaignsDb.UpdateCampaignStatus(4, campaign.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Error: " + ex.Message, true);
                _errorLogDb.RecordErrorLogRecord("SC002", ex.Message);
            }
            finally
            {
                // Runs on success, failure and the early returns above alike.
                CampaignLive = false;
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Refresh Campaign Status UI", false);
                // Refreshed with true here, as on the connection-failure exits; the monitoring
                // loop passes false on its periodic refreshes.
                frm.refreshCampaignStatus(true);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Done!", false);
                // Clears the database stop flag so that the next run of this campaign does not
                // stop at its first recipient.
                _campaignsDb.UpdateCampaignStoppingFlag(false, campaign.Id);
                _campaignsLogDb.AddCampaignLogRecord(campaign.Id, "Campaign Thread Released...Done!", false);


                //update campaign counter when this campaign is done.
                frm.NumberOfRunningCampaigns -= 1;
                // The main form's running-campaign count is lowered by one for every finished run,
                // however it ended, and the running label is then hidden.
                frm.HideCampaignRunningLabel();
            }

        }

    }
}
