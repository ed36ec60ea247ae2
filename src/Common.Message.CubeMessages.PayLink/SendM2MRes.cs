/*
 * Response contract that returns the long PWMSTxnId, an ExternalTxnId string and the TxnDate as a
 * string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class SendM2MRes : PayLinkResponseBase
    {
        [DataMember]
        public long PWMSTxnId { get; set; }

        [DataMember]
        public string ExternalTxnId { get; set; }

        [DataMember]
        public string TxnDate { get; set; }
    }
}
