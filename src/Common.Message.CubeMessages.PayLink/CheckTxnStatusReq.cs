/*
 * Request contract for a transaction status check, carrying the transaction id, system reference,
 * merchant reference and MoMoPayR2PRef value that identify the transaction.
 */
using Common.Message.IntegrationMessages;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckTxnStatusReq : PayLinkRequestBase
    {
        [DataMember]
        public int TxnId { get; set; }
        [DataMember]
        public int SystemReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string MoMoPayR2PRef { get; set; }
    }
}
