/*
 * Request contract for a transaction push notification. It carries the authorization time,
 * transaction type, message, paid-through value, the system, network and merchant references,
 * amount, tip, currency, payer account and name, action code, an optional SID, a token and a
 * scheme.
 */
using SOLRANEX.Utilities;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    public class TxnPushNotificationsReq : PayLinkRequestBase
    {
        [DataMember]
        public string AuthorizationDateTime { get; set; }
        [DataMember]
        public TransactionTypeLookup TxnType { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string PaidThrough { get; set; }
        [DataMember]
        public string SystemReference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        /// <summary>
        /// Amount, Tip and SystemReference travel as strings here, so any numeric use has to parse
        /// them first.
        /// </summary>
        [DataMember]
        public string Amount { get; set; }
        [DataMember]
        public string Tip { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string PayerAccount { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public int? SID { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public string Scheme { get; set; }
    }
}
