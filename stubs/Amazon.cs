// Stand-in for the AWS SDK for .NET, package AWSSDK.SimpleEmail (Amazon SES), which is not
// available here. Only the types and members the project calls exist. SendEmailAsync does not call
// Amazon: it hands the message to an SMTP server named by environment variables, through MailKit,
// with the access key and secret as user and password:
//   SES_SMTP_HOST  (default 127.0.0.1)
//   SES_SMTP_PORT  (default 2525, the port of stubs/smtp_server.py)
// The answer is HttpStatusCode.OK only when that send succeeded; any failure throws
// AmazonSimpleEmailServiceException, as the SDK throws its service exceptions.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Amazon
{
    /// <summary>An AWS region. The stand-in accepts it and does not use it.</summary>
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint USEast1 = new RegionEndpoint();
        public static readonly RegionEndpoint USWest1 = new RegionEndpoint();
        public static readonly RegionEndpoint USWest2 = new RegionEndpoint();

        private RegionEndpoint()
        {
        }
    }
}

namespace Amazon.Runtime
{
    public abstract class AWSCredentials
    {
        public abstract ImmutableCredentials GetCredentials();
    }

    public class ImmutableCredentials
    {
        public ImmutableCredentials(string awsAccessKeyId, string awsSecretAccessKey)
        {
            AccessKey = awsAccessKeyId;
            SecretKey = awsSecretAccessKey;
        }

        public string AccessKey { get; }
        public string SecretKey { get; }
    }

    public class BasicAWSCredentials : AWSCredentials
    {
        private readonly ImmutableCredentials _credentials;

        public BasicAWSCredentials(string accessKey, string secretKey)
        {
            _credentials = new ImmutableCredentials(accessKey, secretKey);
        }

        public override ImmutableCredentials GetCredentials()
        {
            return _credentials;
        }
    }

    public class AmazonWebServiceResponse
    {
        public HttpStatusCode HttpStatusCode { get; set; }
    }

    public class AmazonServiceException : Exception
    {
        public AmazonServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace Amazon.SimpleEmail
{
    using Amazon.Runtime;
    using Amazon.SimpleEmail.Model;

    public class AmazonSimpleEmailServiceException : AmazonServiceException
    {
        public AmazonSimpleEmailServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class AmazonSimpleEmailServiceClient : IDisposable
    {
        private readonly AWSCredentials _credentials;

        public AmazonSimpleEmailServiceClient(AWSCredentials credentials, RegionEndpoint region)
        {
            _credentials = credentials;
        }

        public async Task<SendEmailResponse> SendEmailAsync(SendEmailRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            try
            {
                var message = BuildMessage(request);
                var host = Environment.GetEnvironmentVariable("SES_SMTP_HOST");
                if (string.IsNullOrWhiteSpace(host)) host = "127.0.0.1";
                int port;
                if (!int.TryParse(Environment.GetEnvironmentVariable("SES_SMTP_PORT"), out port)) port = 2525;
                var credentials = _credentials.GetCredentials();

                using (var smtp = new SmtpClient())
                {
                    await smtp.ConnectAsync(host, port, SecureSocketOptions.Auto, cancellationToken).ConfigureAwait(false);
                    await smtp.AuthenticateAsync(credentials.AccessKey ?? "", credentials.SecretKey ?? "", cancellationToken).ConfigureAwait(false);
                    await smtp.SendAsync(message, cancellationToken).ConfigureAwait(false);
                    await smtp.DisconnectAsync(true, cancellationToken).ConfigureAwait(false);
                }

                return new SendEmailResponse { HttpStatusCode = HttpStatusCode.OK };
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AmazonSimpleEmailServiceException(ex.Message, ex);
            }
        }

        private static MimeMessage BuildMessage(SendEmailRequest request)
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(request.Source));
            if (request.ReplyToAddresses != null)
                foreach (var address in request.ReplyToAddresses)
                    if (!string.IsNullOrWhiteSpace(address)) message.ReplyTo.Add(MailboxAddress.Parse(address));
            if (request.Destination != null && request.Destination.ToAddresses != null)
                foreach (var address in request.Destination.ToAddresses)
                    message.To.Add(MailboxAddress.Parse(address));
            if (message.To.Count == 0) throw new InvalidOperationException("Missing required parameter: Destination.ToAddresses.");

            var content = request.Message ?? new Message();
            message.Subject = content.Subject != null ? content.Subject.Data ?? "" : "";
            // The message id is generated locally. The real SES assigns it and returns it as
            // SendEmailResponse.MessageId, which the response in this stub does not carry.
            message.MessageId = MimeKit.Utils.MimeUtils.GenerateMessageId();

            var builder = new BodyBuilder();
            var body = content.Body;
            if (body != null && body.Text != null && body.Text.Data != null) builder.TextBody = body.Text.Data;
            if (body != null && body.Html != null && body.Html.Data != null) builder.HtmlBody = body.Html.Data;
            message.Body = builder.ToMessageBody();
            return message;
        }

        /// <summary>
        /// Dispose does nothing here, since each send opens and closes its own SMTP connection. The
        /// real client releases its HTTP resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace Amazon.SimpleEmail.Model
{
    using Amazon.Runtime;

    public class Content
    {
        public Content()
        {
        }

        public Content(string data)
        {
            Data = data;
        }

        /// <summary>
        /// Charset is never read here, so MimeKit picks the encoding. The real SES uses Charset as
        /// the character set of the subject or body text.
        /// </summary>
        public string Charset { get; set; }
        public string Data { get; set; }
    }

    public class Body
    {
        public Content Html { get; set; }
        public Content Text { get; set; }
    }

    public class Message
    {
        public Content Subject { get; set; }
        public Body Body { get; set; }
    }

    public class Destination
    {
        public List<string> ToAddresses { get; set; } = new List<string>();
    }

    public class SendEmailRequest
    {
        public string Source { get; set; }
        public List<string> ReplyToAddresses { get; set; } = new List<string>();
        public Destination Destination { get; set; }
        public Message Message { get; set; }
    }

    public class SendEmailResponse : AmazonWebServiceResponse
    {
    }
}
