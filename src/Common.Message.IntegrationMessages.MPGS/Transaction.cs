/*
 * Holds the source and reference strings of the EMV authorization's transaction part.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class Transaction
    {
        public string source { get; set; }
        public string reference { get; set; }
    }
}
