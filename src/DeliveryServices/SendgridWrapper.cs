/*
 * Sends a single test message from a template through the SendGrid client library. Sender,
 * reply-to and HTML/plain bodies come from the delivery service and the template. Optional
 * "Name|Value" header strings are added before the send. A 202 Accepted response yields "OK"; any
 * other response yields its status code name. Exceptions are returned as their message text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SendGrid.Helpers.Mail;
using SuperEmailSender.DB;

namespace SuperEmailSender.DeliveryServices
{
    class SendgridWrapper
    {
        private readonly HelperMethods _helpers = new HelperMethods();

        public async Task<string> SendTestEmail(DeliveryService deliveryService, DbWrapperSmtp.SendGridService sendGridService, string toAddress, DbWrapperTemplates.EmailTemplate emailTemplate, List<string> headers)
        {
            try
            {
                var client = new SendGrid.SendGridClient(sendGridService.ApiKey);
                var msg = new SendGridMessage()
                {
                    From = new EmailAddress(deliveryService.FromAddress, deliveryService.FromName),
                    Subject = emailTemplate.Subject,
                    ReplyTo = new EmailAddress(deliveryService.ReplyTo, deliveryService.FromName),
                    PlainTextContent = this._helpers.StripHtml(emailTemplate.HtmlBody),
                    HtmlContent = emailTemplate.HtmlBody
                };
                msg.AddTo(toAddress);

                // An entry without '|' throws on head[1], and the catch block returns that message
                // without sending.
                if (headers.Count > 0)
                {
                    foreach (var head in headers.Select(header => header.Split('|')))
                    {
                        msg.AddHeader(head[0], head[1]);
                    }
                }

                var response = await client.SendEmailAsync(msg);
                // SendGrid answers a queued send with 202, not 200. Other codes return as enum
                // names such as "BadRequest".
                return response.StatusCode == System.Net.HttpStatusCode.Accepted ? "OK" : response.StatusCode.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
