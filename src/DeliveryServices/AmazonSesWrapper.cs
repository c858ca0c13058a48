/*
 * Sends one test message through Amazon SES with a stored service's key, secret and region code.
 * Sender and reply-to come from the delivery service, and subject and HTML body from the template,
 * plus a plain-text copy derived from that HTML. The outcome comes back as a string instead of a
 * thrown exception.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using SuperEmailSender.DB;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace SuperEmailSender.DeliveryServices
{
    internal class AmazonSesWrapper
    {
        /// <summary>
        /// Turns the template's HTML into the plain-text alternative body.
        /// </summary>
        private readonly HelperMethods _helpers = new HelperMethods();

        /// <summary>
        /// Callers detect success only by comparing the result with "OK"; any other string is a
        /// status name or an error message.
        /// </summary>
        public async Task<string> SendTestEmail(DeliveryService deliveryService, DbWrapperSmtp.AmazonSesService sesService, string toAddress, DbWrapperTemplates.EmailTemplate emailTemplate, List<string> headers)
        {
            try
            {
                AWSCredentials credentials = new BasicAWSCredentials(sesService.ApiKey, sesService.ApiSecret);
                // Region codes map as 0 to USWest2, 1 to USEast1 and 2 to USWest1; any other code,
                // such as 5, keeps this USWest2 default.
                RegionEndpoint region = RegionEndpoint.USWest2;
                if (sesService.Region == 0) region = RegionEndpoint.USWest2;
                if (sesService.Region == 1) region = RegionEndpoint.USEast1;
                if (sesService.Region == 2) region = RegionEndpoint.USWest1;

                // The client is disposed once the awaited send has finished or thrown.
                using (AmazonSimpleEmailServiceClient client = new AmazonSimpleEmailServiceClient(credentials, region))
                {
             // Source follows the "Name <address>" form, joining the display name and address with
             // a space and angle brackets.
             SendEmailRequest sendRequest = new SendEmailRequest
             {
                 Source = deliveryService.FromName + " <" + deliveryService.FromAddress + ">",
                 ReplyToAddresses = new List<string> { deliveryService.ReplyTo },
                 Destination = new Destination
                 {
                     ToAddresses =
                         new List<string> { toAddress }
                 },
                 Message = new Message
                 {
                     Subject = new Content(emailTemplate.Subject),
                     Body = new Body
                     {
                         Html = new Content
                         {
                             Charset = "UTF-8",
                             Data = emailTemplate.HtmlBody
                         },
                         Text = new Content
                         {
                             Charset = "UTF-8",
                             Data = _helpers.StripHtml(emailTemplate.HtmlBody)
                         }
                     }
                 }
             };
             SendEmailResponse response = await client.SendEmailAsync(sendRequest);
             // A non-OK status such as Accepted is returned as its enum name.
             return response.HttpStatusCode == HttpStatusCode.OK ? "OK" : response.HttpStatusCode.ToString();
         }
     }
     catch (Exception ex)
     {
         // Credential, network and service failures all end up here as plain text.
         return ex.Message;
     }
 }
    }
}
