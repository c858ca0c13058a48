/*
 * Sends mail through Gmail's SMTP server using OAuth2 access tokens. Before connecting, the Google
 * API authorizes the sender address and refreshes its token, the new access token is saved to the
 * database, and the token is then read back by the delivery service id for XOAUTH2 login over
 * STARTTLS on port 587. SendTestEmail builds and sends a message on its own client and disposes of
 * it. ConnectAndAuthenticateClient prepares a client owned by the caller. Failures are logged
 * under a code and returned as a message string or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Util.Store;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using SuperEmailSender.DB;
using static Google.Apis.Gmail.v1.GmailService.Scope;


namespace SuperEmailSender.DeliveryServices
{
    internal class GmailWrapper
    {
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();
        private readonly HelperMethods _helpers = new HelperMethods();
        private readonly DbWrapperSmtp _smtpDb = new DbWrapperSmtp();

        public async Task<string> SendTestEmail(DbWrapperSmtp.GsuiteService server, DeliveryService deliveryService, string toAddress,
            DbWrapperTemplates.EmailTemplate emailTemplate, List<string> headers)
        {
            SmtpClient client = new SmtpClient();

            try
            {
                var message = new MimeMessage();
                message.From.Add(new MailboxAddress(deliveryService.FromName, deliveryService.FromAddress));
                message.To.Add(new MailboxAddress("", toAddress));
                message.Subject = emailTemplate.Subject;
                message.ReplyTo.Add(new MailboxAddress(deliveryService.FromName, deliveryService.ReplyTo));

                // Add any headers
                if (headers.Count > 0)
                {
                    // Each header entry is split on '|' into name and value, so "X-Tag|abc" adds
                    // header X-Tag with value abc. An entry without '|' makes head[1] throw, and
                    // the catch below reports that.
                    foreach (var head in headers.Select(header => header.Split('|')))
                    {
                        message.Headers.Add(head[0], head[1]);
                    }
                }

                // The plain-text alternative is made by stripping the HTML body, so clients that
                // do not show HTML still get readable text.
                var builder = new BodyBuilder
                {
                    TextBody = _helpers.StripHtml(emailTemplate.HtmlBody),
                    HtmlBody = emailTemplate.HtmlBody
                };

                message.Body = builder.ToMessageBody();

                var result = await RefreshAccessToken(server, deliveryService);

                // RefreshAccessToken returns true or throws, so this branch is taken whenever no
                // exception occurs.
                if (result)
                {
                    // The token is read back from the database rather than taken from the
                    // refreshed credential.
                    var accessToken = _smtpDb.GetGsuiteServiceByParentId(deliveryService.Id).Token;
                    client.Connect("smtp.gmail.com", 587, SecureSocketOptions.StartTls);

                    var oauth2 = new SaslMechanismOAuth2(deliveryService.FromAddress, accessToken);

                    client.Authenticate(oauth2);

                    await client.SendAsync(message);
                }
            }
            catch (Exception e)
            {
                _errorLogDb.RecordErrorLogRecord("GW001", e.Message);
                // The caller gets the exception message instead of "OK". The finally block still
                // runs first.
                return e.Message;
            }
            finally
            {
                client.Disconnect(true);
                client.Dispose();
            }

            return "OK";
        }

        private async Task<bool> RefreshAccessToken(DbWrapperSmtp.GsuiteService server, DeliveryService deliveryService)
        {
            var secrets = new ClientSecrets {ClientId = server.ClientId, ClientSecret = server.Secret};

            // Stored tokens are kept in the "Auth.Api.Store" folder and keyed by the sender
            // address. If that store holds no token for the address, the broker starts interactive
            // browser consent.
            var googleCredentials = await GoogleWebAuthorizationBroker.AuthorizeAsync(
                secrets,
                new[] {MailGoogleCom},
                deliveryService.FromAddress,
                CancellationToken.None,
                new FileDataStore("Auth.Api.Store", false));

            // A refresh is forced on every call, even if the cached token has not expired.
            await googleCredentials.RefreshTokenAsync(CancellationToken.None);

            _smtpDb.UpdateGsuiteService(server.Secret, server.ClientId, server.Id, googleCredentials.Token.AccessToken);

            return true;
        }


        public async Task<bool> ConnectAndAuthenticateClient(DbWrapperSmtp.GsuiteService server,
            DeliveryService deliveryService, SmtpClient gmailSmtpClient)
        {
            try
            {
                // A client that is already ready is reused, which skips the token refresh and the
                // reconnect.
                if (isConnectedAndAuthenticated(gmailSmtpClient)) return true;

                var result = await RefreshAccessToken(server, deliveryService);

                if (result)
                {
                    var accessToken = _smtpDb.GetGsuiteServiceByParentId(deliveryService.Id).Token;
                    gmailSmtpClient.Connect("smtp.gmail.com", 587, SecureSocketOptions.StartTls);

                    var oauth2 = new SaslMechanismOAuth2(deliveryService.FromAddress, accessToken);
                    gmailSmtpClient.Authenticate(oauth2);
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions are logged and reported only as false, so callers must check the
                // result.
                _errorLogDb.RecordErrorLogRecord("GW002", e.Message);
                return false;
            }
        }

        public bool isConnectedAndAuthenticated(SmtpClient gmailSmtpClient)
        {
            return gmailSmtpClient.IsAuthenticated && gmailSmtpClient.IsConnected;
        }
    }
}
