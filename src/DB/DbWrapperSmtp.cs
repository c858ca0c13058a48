/*
 * Stores outgoing-mail delivery settings in a LiteDB file under the executable's data folder. It
 * keeps one collection per provider kind (SMTP servers, Amazon SES, Gsuite, Postal and SendGrid)
 * plus a DeliveryServices collection. Each provider record carries a ParentId holding the Id of a
 * DeliveryService. A caller therefore inserts the DeliveryService first with AddDeliveryServer,
 * takes the returned Id and passes it to the matching provider Add method, and the ByParentId
 * lookups follow that link back. Every method fetches its collection by name from the single
 * LiteDatabase opened in the constructor, and Dispose closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LiteDB;
using MailKit.Security;

namespace SuperEmailSender.DB
{
    /// <summary>
    /// Owns one LiteDatabase for its whole lifetime, so create it, call the data methods, then
    /// dispose it (for example in a using block) to release the data file.
    /// </summary>
    internal class DbWrapperSmtp : IDisposable
    {
        /// <summary>
        /// Shared by every method; the collection name strings passed to GetCollection are what tie
        /// stored documents to their types, so changing one of those strings makes the method read
        /// a different, possibly empty, collection.
        /// </summary>
        private readonly LiteDatabase _smtpServersData;
        private bool _isDisposed;
        private IntPtr _nativeResource = Marshal.AllocHGlobal(100);

        public DbWrapperSmtp()
        {
            // The path is built from the executable's folder, so the data subfolder has to exist
            // there; LiteDB creates the file itself on first open but not the folder.
            var dbpath = Application.StartupPath + "\\data\\servers_data.db";
            // Connection=shared makes LiteDB open and release the file around each operation, so
            // several instances of this class can use the same file.
            _smtpServersData = new LiteDatabase("Filename=" + dbpath + ";Connection=shared");
        }

        //------------------SMTP----------------------------

        public void AddServer(string serverAddress, int portNumber, string userName, string password,
            SecureSocketOptions securityOptions,bool isAuth, int timeOut,int deliveryServiceId)
        {
            // GetCollection creates the collection on first use, so adding to a fresh database
            // needs no setup step.
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            var smtpServer = new SmtpServer
            {
                ServerAddress = serverAddress,
                PortNumber = portNumber,
                UserName = userName,
                Password = Encrypt_Pass(password),
                SecureConnection = securityOptions,
                IsAuth=isAuth,
                TimeOut=timeOut,
                ParentId = deliveryServiceId
            };
            // Insert assigns the next integer Id to the Id property, e.g. 1 for the first server,
            // and that Id is what GetServerById, UpdateServer and DeleteServer take.
            smtpServers.Insert(smtpServer);
        }

        public IEnumerable<SmtpServer> GetAllServers()
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            // The returned sequence is a query that runs as it is enumerated, so finish
            // enumerating it before this wrapper is disposed.
            return smtpServers.FindAll();
        }

        public SmtpServer GetSmtpServerByParentId(int deliveryServiceId)
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            // First throws InvalidOperationException when no SMTP record has this ParentId; when
            // several match, the first one found is returned.
            return smtpServers.Find(x => x.ParentId.Equals(deliveryServiceId)).First();
        }

        public void DeleteSMTP(int smtpId)
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            // LiteDB's Delete returns false instead of throwing for an absent Id, and that result
            // is discarded, so deleting a missing Id does nothing.
            smtpServers.Delete(smtpId);
        }

        public SmtpServer GetServerById(int smtpId)
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            // Returns null when no record has this Id.
            return smtpServers.FindById(smtpId);
        }

        public void DeleteServer(int smtpId)
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            smtpServers.Delete(smtpId);
        }

        public void UpdateServer(string serverAddress, int portNumber, string userName, string password,
         SecureSocketOptions securityOptions, bool isAuth, int timeOut, int smtpId)
        {
            var smtpServers = _smtpServersData.GetCollection<SmtpServer>("SMTPServers");
            // FindById yields null for an unknown Id, and the assignments below then throw
            // NullReferenceException before anything is written.
            var smtpServer = smtpServers.FindById(smtpId);
            smtpServer.ServerAddress = serverAddress;
            smtpServer.PortNumber = portNumber;
            smtpServer.UserName = userName;
            // Goes through Encrypt_Pass exactly as AddServer does, so records written by either
            // path are stored in the same form and Get_Pass reads both.
            smtpServer.Password = Encrypt_Pass(password);
            smtpServer.IsAuth = isAuth;
            smtpServer.SecureConnection = securityOptions;
            smtpServer.TimeOut = timeOut;
            // Update replaces the stored document by Id; ParentId is not assigned here, so the
            // server stays attached to its delivery service.
            smtpServers.Update(smtpServer);
        }

        //------------------AmazonSES----------------------------

        public void AddSesService(string apiKey, string apiSecret, int region, int deliveryServiceId)
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            // Region is kept as the int passed in, with no range check in this class.
            var amazonSesService = new AmazonSesService
            {
                ApiKey = apiKey,
                ApiSecret = apiSecret,
                Region = region,
                ParentId = deliveryServiceId,
            };
            // As with the SMTP collection, Insert fills in the new record's Id.
            sesServices.Insert(amazonSesService);
        }

        public IEnumerable<AmazonSesService> GetAllSesServices()
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            return sesServices.FindAll();
        }

        public AmazonSesService GetSesServiceByParentId(int deliveryServiceId)
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            // Throws InvalidOperationException when no SES record belongs to this delivery
            // service.
            return sesServices.Find(x => x.ParentId.Equals(deliveryServiceId)).First();
        }


        public AmazonSesService GetSesServiceById(int sesId)
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            // Null when the Id is unknown.
            return sesServices.FindById(sesId);
        }

        public void DeleteSesService(int sesId)
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            // An absent Id is ignored, as in DeleteSMTP.
            sesServices.Delete(sesId);
        }

        public void UpdateSesService(string apiKey, string apiSecret, int region, int sesId)
        {
            var sesServices = _smtpServersData.GetCollection<AmazonSesService>("AmazonSESServices");
            // A null result for an unknown Id makes the next line throw; ParentId keeps its stored
            // value.
            var sesServer = sesServices.FindById(sesId);
            sesServer.ApiKey = apiKey;
            sesServer.ApiSecret = apiSecret;
            sesServer.Region = region;
            sesServices.Update(sesServer);
        }

        //------------------Gsuite----------------------------

        public void AddGsuiteService(string secret, string clientId, int deliveryServiceId,string token)
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            var gsuiteService = new GsuiteService
            {
                Secret = secret,
                ClientId = clientId,
                ParentId = deliveryServiceId,
                Token = token
            };
            // Insert fills in the Id used by the Gsuite ById, Update and Delete methods.
            googleServices.Insert(gsuiteService);
        }

        public IEnumerable<GsuiteService> GetAllGsuiteServices()
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            return googleServices.FindAll();
        }

        public GsuiteService GetGsuiteServiceByParentId(int deliveryServiceId)
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            // Throws InvalidOperationException when no Gsuite record has this ParentId.
            return googleServices.Find(x => x.ParentId.Equals(deliveryServiceId)).First();
        }

        public GsuiteService GetGsuiteServiceById(int googleId)
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            // Null when the Id is unknown.
            return googleServices.FindById(googleId);
        }

        public void DeleteGsuiteService(int googleId)
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            googleServices.Delete(googleId);
        }

        public void UpdateGsuiteService(string secret, string clientId, int googleId,string token)
        {
            var googleServices = _smtpServersData.GetCollection<GsuiteService>("GsuiteServices");
            // A null result for an unknown Id makes the assignments below throw.
            var googleServer = googleServices.FindById(googleId);
            googleServer.Secret = secret;
            googleServer.ClientId = clientId;
            googleServer.Token = token;
            // Secret, ClientId and Token are all overwritten together, so a caller changing only
            // the token must pass the current secret and client id back in.
            googleServices.Update(googleServer);
        }

        //------------------Postal----------------------------

        public void AddPostalService(string apiKey, string address, int deliveryServiceId)
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            var postService = new PostalService
            {
                ApiKey = apiKey,
                Address=address,
                ParentId = deliveryServiceId
            };
            // Insert fills in the new record's Id.
            postalServices.Insert(postService);
        }

        public IEnumerable<PostalService> GetAllPostalServices()
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            return postalServices.FindAll();
        }

        public PostalService GetPostalServiceByParentId(int deliveryServiceId)
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            // Throws InvalidOperationException when no Postal record has this ParentId.
            return postalServices.Find(x => x.ParentId.Equals(deliveryServiceId)).First();
        }
        public PostalService GetPostalServiceById(int postalId)
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            // Null when the Id is unknown.
            return postalServices.FindById(postalId);
        }

        public void DeletePostalService(int postalId)
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            postalServices.Delete(postalId);
        }

        public void UpdatePostalService(string apiKey, string url, int postalId)
        {
            var postalServices = _smtpServersData.GetCollection<PostalService>("PostalServices");
            // A null result for an unknown Id makes the assignments below throw.
            var postalServer = postalServices.FindById(postalId);
            postalServer.ApiKey = apiKey;
            // The url parameter lands in Address, the same field AddPostalService fills from its
            // address parameter.
            postalServer.Address = url;
            postalServices.Update(postalServer);
        }

        //------------------SendGrid----------------------------

        public void AddSendGridService(string apiKey, int deliveryServiceId)
        {
            var sendGridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            var sendgridService = new SendGridService
            {
                ApiKey = apiKey,
                ParentId = deliveryServiceId
            };
            // Insert fills in the new record's Id.
            sendGridServices.Insert(sendgridService);
        }

        public IEnumerable<SendGridService> GetAllSendGridServices()
        {
            var sendGridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            return sendGridServices.FindAll();
        }

        public SendGridService GetSendGridServiceByParentId(int deliveryServiceId)
        {
            var sendgridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            // Throws InvalidOperationException when no SendGrid record has this ParentId.
            return sendgridServices.Find(x => x.ParentId.Equals(deliveryServiceId)).First();
        }

        public SendGridService GetSendGridServiceById(int sendGridId)
        {
            var sendGridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            // Null when the Id is unknown.
            return sendGridServices.FindById(sendGridId);
        }

        public void DeleteSendGridService(int sendGridId)
        {
            var sendGridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            sendGridServices.Delete(sendGridId);
        }

        public void UpdateSendGridService(string apiKey, int sendGridId)
        {
            var sendGridServices = _smtpServersData.GetCollection<SendGridService>("SendGridServices");
            // A null result for an unknown Id makes the next line throw.
            var sendGridServer = sendGridServices.FindById(sendGridId);
            sendGridServer.ApiKey = apiKey;
            sendGridServices.Update(sendGridServer);
        }

        //------------------DeliveryService----------------------------

        public int AddDeliveryServer(string friendlyName, DeliveryServiceType serviceType, string fromName, string fromAddress, string replyTo,int totalSent)
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            var service = new DeliveryService
            {
                TotalSent=0,
                FromAddress = fromAddress,
                ReplyTo = replyTo,
                FriendlyName = friendlyName,
                FromName = fromName,
                ServiceType=serviceType
            };
            // Insert sets service.Id on this object, which is why the following line can return
            // it.
            deliveryServices.Insert(service);
            // Callers pass this value as deliveryServiceId to the provider Add methods to link the
            // two records.
            return service.Id;
        }
        
        /// <summary>
        /// ServiceType and TotalSent are not parameters, so they keep their stored values.
        /// </summary>
        public void UpdateDeliveryServer(string friendlyName, string fromName, string fromAddress,
            string replyTo, int deliveryServiceId)
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            // Null for an unknown Id, which makes the assignments below throw before anything is
            // written.
            var deliveryServer = deliveryServices.FindById(deliveryServiceId);
           
            deliveryServer.FromAddress = fromAddress;
            deliveryServer.ReplyTo = replyTo;
            deliveryServer.FriendlyName = friendlyName;
            deliveryServer.FromName = fromName;
            deliveryServices.Update(deliveryServer);
        }

        public IEnumerable<DeliveryService> GetAllDeliveryServices()
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            // Lazily enumerated like the other FindAll results.
            return deliveryServices.FindAll();
        }
        public DeliveryService GetDeliveryServiceById(int serviceId)
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            // Null when the Id is unknown.
            return deliveryServices.FindById(serviceId);
        }

        public void IncrementTotalEmailsSent(int numberOfEmails,int deliveryServiceId)
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            // A null result for an unknown Id makes the next line throw.
            var deliveryService = deliveryServices.FindById(deliveryServiceId);
            // Adds to the stored count, e.g. TotalSent 10 with numberOfEmails 5 stores 15; the
            // sign of numberOfEmails is not checked, so a negative value lowers the count.
            deliveryService.TotalSent = deliveryService.TotalSent+numberOfEmails;
            deliveryServices.Update(deliveryService);
        }

        public void DeleteDeliveryService(int deliveryServiceId)
        {
            var deliveryServices = _smtpServersData.GetCollection<DeliveryService>("DeliveryServices");
            deliveryServices.Delete(deliveryServiceId);
            try
            {
                // Rebuild rewrites the data file to reclaim the space freed by the delete. It runs
                // after the delete has already been applied, and any exception from it is
                // discarded, so a failed rebuild leaves the record deleted and the file
                // uncompacted.
                _smtpServersData.Rebuild();
            }
            catch { }
        }


        //---------------------Other------------------------

        public string Encrypt_Pass(string inputPass)
        {
            return inputPass;
        }

        public string Decrypt_Pass(string inputPass)
        {
            return inputPass;
        }

        public string Get_Pass(string decPass)
        {
            // Goes through Decrypt_Pass, the counterpart of the Encrypt_Pass used when servers are
            // added or updated, to turn a stored SmtpServer.Password back into the form the caller
            // supplied.
            return Decrypt_Pass(decPass);
        }

        /// <summary>
        /// Disposes the database and frees the native block, then tells the garbage collector the
        /// finalizer no longer needs to run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _isDisposed flag makes repeat calls do nothing. The LiteDatabase is closed only when
        /// disposing is true, because on the finalizer path it may already have been finalized. The
        /// unmanaged block is freed on either path, and its pointer is cleared so it is never freed
        /// twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed) return;
            if (disposing)
            {
                _smtpServersData.Dispose();
            }

            if (_nativeResource != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_nativeResource);
                _nativeResource = IntPtr.Zero;
            }
            _isDisposed = true;
        }

        ~DbWrapperSmtp()
        {
            // Reached only when Dispose was never called, and then releases just the unmanaged
            // memory.
            Dispose(false);
        }


        //-------------------Tables-----------------------
        public class SmtpServer
        {
            /// <summary>
            /// LiteDB uses a property named Id as the document key and fills it on Insert.
            /// </summary>
            public int Id { get; set; }
            public string ServerAddress { get; set; }
            public int PortNumber { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public SecureSocketOptions SecureConnection { get; set; }
            public bool IsAuth { get; set; }
            public int TimeOut { get; set; }

            /// <summary>
            /// Id of the owning DeliveryService record; GetSmtpServerByParentId searches on this.
            /// </summary>
            public int ParentId { get; set; }
        }

        public class AmazonSesService
        {
            /// <summary>
            /// Like the other provider records, it has its own key plus a ParentId pointing at a
            /// DeliveryService.
            /// </summary>
            public int Id { get; set; }
            public string ApiKey { get; set; }
            public string ApiSecret { get; set; }
            public int Region { get; set; }
            public int ParentId { get; set; }
        }

        public class GsuiteService
        {
            /// <summary>
            /// Key filled in on Insert; ParentId links to a DeliveryService.
            /// </summary>
            public int Id { get; set; }
            public string ClientId { get; set; }
            public string Secret { get; set; }
            public string Token { get; set; }
            public int ParentId { get; set; }
        }

        public class PostalService
        {
            /// <summary>
            /// Key filled in on Insert; ParentId links to a DeliveryService.
            /// </summary>
            public int Id { get; set; }
            public string Address { get; set; }
            public string ApiKey { get; set; }
            public int ParentId { get; set; }
        }

        public class SendGridService
        {
            /// <summary>
            /// Key filled in on Insert; ParentId links to a DeliveryService.
            /// </summary>
            public int Id { get; set; }
            public string ApiKey { get; set; }
            public int ParentId { get; set; }
        }
    }
}
