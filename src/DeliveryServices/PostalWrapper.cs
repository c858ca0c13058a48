/*
 * Sends email through a Postal mail server's HTTP API and reduces each outcome to a single string.
 * SendTestEmail builds the JSON payload from a template and a delivery service's sender settings.
 * SendEmail posts a payload the caller has already built. Both methods post to the same endpoint
 * with the server's API key and map the reply to "OK", a Postal error code or "Error". Any
 * exception is recorded in the error log under a method-specific code, and its message is returned
 * in place of a status.
 */
using SuperEmailSender.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SuperEmailSender.DeliveryServices
{
    class PostalWrapper
    {
        private readonly HelperMethods _helpers = new HelperMethods();
        private readonly DbWrapperErrorLog _errorLogDb = new DbWrapperErrorLog();

        public async Task<string> SendTestEmail(DeliveryService deliveryService, DbWrapperSmtp.PostalService postalService, string toAddress, DbWrapperTemplates.EmailTemplate emailTemplate, List<string> headers)
        {
            try
            {
                var url = postalService.Address + "/api/v1/send/message";

                var data = new PostalJsonObject()
                {
                    from = deliveryService.FromName + " <" + deliveryService.FromAddress + ">",
                    sender = deliveryService.FromAddress,
                    reply_to = deliveryService.ReplyTo,
                    subject = emailTemplate.Subject,
                    plain_body = this._helpers.StripHtml(emailTemplate.HtmlBody),
                    html_body = emailTemplate.HtmlBody,
                    to = new[] { toAddress }
                };

                // Each header string must have the form "Name|Value". An entry with no '|' throws
                // on head[1], and a repeated name throws from Hashtable.Add. Either failure ends
                // in the catch block, so no message is sent. When the list is empty, headers is
                // left null.
                if (headers.Count > 0)
                {
                    data.headers = new System.Collections.Hashtable();
                    foreach (var head in headers.Select(header => header.Split('|')))
                    {
                        data.headers.Add(head[0], head[1]);
                    }
                }

                using var client = new HttpClient();
                // Postal authenticates the request by this header, not by credentials in the body.
                client.DefaultRequestHeaders.Add("X-Server-API-Key", postalService.ApiKey);

                using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
                {
                    var result = await client.PostAsync(url, content);
                    if (result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var returnValue = result.Content.ReadAsStringAsync().Result;
                        dynamic dynObj = JsonConvert.DeserializeObject(returnValue);

                        // A 200 reply can still report a failure in its JSON. For example,
                        // {"status":"error","data":{"code":"X"}} returns "X". Status "success"
                        // returns "OK", and any other status returns "Error".
                        return dynObj.status == "error" ? dynObj.data.code : (dynObj.status == "success" ? "OK" : "Error");
                    }
                    {
                        var returnValue = result.Content.ReadAsStringAsync().Result;
                        throw new Exception(string.Format("Error: ({0}): {1}", result.StatusCode, returnValue));
                    }
                }
            }
            catch (Exception ex)
            {
                // The message text is also the method's return value, so a failure is reported to
                // the caller as a string rather than thrown.
                this._errorLogDb.RecordErrorLogRecord("PW001", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Same request and reply handling as SendTestEmail, but synchronous: it blocks on .Result
        /// and sends the given payload unchanged. Errors are logged under a separate code.
        /// </summary>
        public string SendEmail(DeliveryService deliveryService, DbWrapperSmtp.PostalService postalService, string toAddress, PostalJsonObject data)
        {
            try
            {
                var url = postalService.Address + "/api/v1/send/message";

                using var client = new HttpClient();
                client.DefaultRequestHeaders.Add("X-Server-API-Key", postalService.ApiKey);

                using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
                {
                    var result = client.PostAsync(url, content).Result;
                    if (result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var returnValue = result.Content.ReadAsStringAsync().Result;
                        dynamic dynObj = JsonConvert.DeserializeObject(returnValue);

                        return dynObj.status == "error" ? dynObj.data.code : (dynObj.status == "success" ? "OK" : "Error");
                    }
                    {
                        var returnValue = result.Content.ReadAsStringAsync().Result;
                        throw new Exception(string.Format("Error: ({0}): {1}", result.StatusCode, returnValue));
                    }
                }
            }
            catch (Exception ex)
            {
                this._errorLogDb.RecordErrorLogRecord("PW002", ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Property names are lowercase with underscores because Json.NET serializes them as
        /// written, and they become the JSON field names of the request body.
        /// </summary>
        public class PostalJsonObject
        {
            public string from { get; set; }
            public string sender { get; set; }
            public string reply_to { get; set; }
            public string subject { get; set; }
            public string plain_body { get; set; }
            public string html_body { get; set; }
            public string[] to { get; set; }
            public System.Collections.Hashtable headers { get; set; }
        }
    }
}
