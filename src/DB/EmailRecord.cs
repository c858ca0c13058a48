namespace SuperEmailSender.DB
{
    /// <summary>
    /// A contact of a list. The contacts grid generates its columns in this order and hides
    /// Id (0), DateAdded (7) and EmailListId (8).
    /// </summary>
    public class EmailRecord
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string WebSite { get; set; }
        public bool Blocked { get; set; }
        public bool Subscribed { get; set; }
        public string DateAdded { get; set; }
        public int EmailListId { get; set; }
    }
}
