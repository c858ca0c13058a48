namespace SuperEmailSender.DB
{
    /// <summary>
    /// A sending account; its provider record (SmtpServer, AmazonSesService, ...) points back
    /// to Id with its ParentId.
    /// </summary>
    public class DeliveryService
    {
        public int Id { get; set; }
        public string FriendlyName { get; set; }
        public DeliveryServiceType ServiceType { get; set; }
        public string FromAddress { get; set; }
        public string FromName { get; set; }
        public string ReplyTo { get; set; }
        public int TotalSent { get; set; }
    }
}
