/*
 * Request for checking a refund against a shadow balance, carrying the amount as text, a numeric
 * message type and a Transaction record.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class ValidateRefundShadowBalanceReq : RequestBase
    {
        /// <summary>
        /// Held as a string, so parsing it to a number is left to the code that reads the message.
        /// </summary>
        [DataMember]
        public string TxnAmount { get; set; }
        [DataMember]
        public int MessageTypeID { get; set; }
        /// <summary>
        /// With Fee In Respect of Merchant 
        /// </summary>
        [DataMember]
        public Transaction Transaction { get; set; }
    }
}
