/*
 * Request to create a push payment order: amount, currency, expiry, merchant reference,
 * transaction type, an optional original transaction id, and the customer's mobile number and
 * email.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PushPaymentOrderReq : PayLinkRequestBase
    {

        [DataMember]
        public long AmountTrxn { get; set; }
        [DataMember]
        public int Currency { get; set; }
        /// <summary>
        /// ExpiryDateTime is a string, so this type does not check its format.
        /// </summary>
        [DataMember]
        public string ExpiryDateTime { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public PushPaymentOrderEnums.PushOrderTxnType TxnType { get; set; }
        /// <summary>
        /// OriginalTxnId is nullable and can stay null when no original transaction applies.
        /// </summary>
        [DataMember]
        public long? OriginalTxnId { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
