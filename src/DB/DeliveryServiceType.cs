/*
 * Names the email delivery services as numbered values starting at one.
 */
namespace SuperEmailSender.DB
{
    public enum DeliveryServiceType
    {
        /// <summary>
        /// Zero is left unnamed, so an unset value matches no service; later members count up from
        /// here, ending with SparkPost at 10.
        /// </summary>
        Smtp = 1,
        AmazonSes,
        Gmail,
        SendGrid,
        MailGun,
        PepiPost,
        ElasticMail,
        Postal,
        MailJet,
        SparkPost
    }
}
