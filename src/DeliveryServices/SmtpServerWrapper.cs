/*
 * Sends email through MailKit SMTP. SendTestEmail builds a complete message from a delivery
 * service's sender fields and a template, sends it on a client it creates and disposes itself, and
 * reports "OK" or the exception message. ConnectClient instead readies a client owned by the
 * caller, connecting and authenticating only as needed, and returns null on failure. Both methods
 * log failures through the error log wrapper, under codes SMTP001 and SMTP002.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit;
using SuperEmailSender.DB;
using static SuperEmailSender.DB.DbWrapperSmtp;
using static SuperEmailSender.DB.DbWrapperTemplates;

namespace SuperEmailSender.DeliveryServices
{
    internal class SmtpServerWrapper
    {
        private readonly HelperMethods _helpers = new HelperMethods();
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();

        public async Task<string> SendTestEmail(SmtpServer server,
            DeliveryService deliveryService, string toAddress, EmailTemplate emailTemplate, List<string> headers)
        {
            try
            {
                var message = new MimeMessage();

                message.From.Add(new MailboxAddress(deliveryService.FromName, deliveryService.FromAddress));
                message.To.Add(new MailboxAddress("", toAddress));

                message.Subject = emailTemplate.Subject;
                message.ReplyTo.Add(new MailboxAddress(deliveryService.FromName, deliveryService.ReplyTo));
                if (headers.Count > 0)
                {
                    // Each header is written as "Name|Value"; for example, "X-Tag|news" becomes
                    // the header X-Tag: news. Only the first two parts are used, and an entry
                    // without '|' throws, which the catch below turns into the returned message.
                    var headersArr = headers.Select(header => header.Split('|')).ToList();
                    foreach (var head in headersArr)
                    {
                        message.Headers.Add(head[0], head[1]);
                    }
                }

                var builder = new BodyBuilder
                {
                    TextBody = _helpers.StripHtml(emailTemplate.HtmlBody),
                    HtmlBody = emailTemplate.HtmlBody
                };

                message.Body = builder.ToMessageBody();

                using (var client = new SmtpClient())
                {
                    client.Connect(server.ServerAddress, server.PortNumber, server.SecureConnection);
                    // XOAUTH2 is removed after Connect, once the server's mechanisms are known, so
                    // authentication uses the username and password instead.
                    client.AuthenticationMechanisms.Remove("XOAUTH2");
                    client.Authenticate(server.UserName, server.Password);

                    await client.SendAsync(message);
                    // Disconnect(true) sends QUIT to the server before the client is disposed.
                    client.Disconnect(true);
                }
            }
            catch (Exception ee)
            {
                _errorLogDb.RecordErrorLogRecord("SMTP001", ee.Message);
                // The exception text is returned instead of thrown, so any result other than "OK"
                // is an error description.
                return ee.Message;
            }

            return "OK";
        }

        public SmtpClient ConnectClient(SmtpServer server, DeliveryService deliveryService, SmtpClient smtpClient)
        {
            try
            {
                // A client that is already ready is returned without being authenticated again.
                if (smtpClient.IsConnected && smtpClient.IsAuthenticated) return smtpClient;

                // A client left connected by a failed login is only authenticated again.
                if (!smtpClient.IsConnected) smtpClient.Connect(server.ServerAddress, server.PortNumber, server.SecureConnection);
                smtpClient.AuthenticationMechanisms.Remove("XOAUTH2");
                smtpClient.Authenticate(server.UserName, server.Password);

                // Null is returned if the connection dropped during authentication.
                return smtpClient.IsConnected ? smtpClient : null;
            }
            catch (Exception ee)
            {
                _errorLogDb.RecordErrorLogRecord("SMTP002", ee.Message);
                // Callers must check for null, since every failure ends here after being logged.
                return null;
            }
        }
    }
}
