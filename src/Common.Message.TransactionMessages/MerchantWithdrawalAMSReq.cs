/*
 * Asks for one merchant withdrawal: the whole Merchant object, a non-nullable amount that defaults
 * to zero, and an optional settlement date.
 */
using System;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.TransactionMessages
{
    [DataContract]
        public class MerchantWithdrawalAMSReq : TransformRequestBase
    {
        [DataMember]
        public Merchant Merchant { get; set; }

        [DataMember]
        public decimal AMSTransactionAmount { get; set; }

        [DataMember]
        public DateTime? SettlementDate { get; set; }
    }
   
}
