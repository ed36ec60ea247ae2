/*
 * Holds month and year as strings; MPGReqExpiry has the same two fields.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class Expiry
    {
        public string month { get; set; }
        public string year { get; set; }
    }
}
