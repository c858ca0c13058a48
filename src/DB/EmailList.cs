/*
 * Plain data holder for one email list: a numeric id and name.
 */
namespace SuperEmailSender.DB
{
    public class EmailList
    {
        public int Id { get; set; }
        public string ListName { get; set; }
    }
}
