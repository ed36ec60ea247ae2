/*
 * Holds the transaction id, authorizationCode and receipt strings read from an MPGS answer.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class TransactionMagneticRes
    {
        public string id { get; set; }
        public string authorizationCode { get; set; }
        public string receipt { get; set; }
    }
}
