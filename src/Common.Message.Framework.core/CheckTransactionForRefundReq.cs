/*
 * Request data contract describing an existing transaction for a refund check: its id, amounts,
 * type, bank and host references, language, merchant and date.
 */
using System;
using System.Runtime.Serialization;
using Common.Constants;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CheckTransactionForRefundReq : RequestBase
    {
        [DataMember]
        public long TransactionId { get; set; }
        [DataMember]
        public decimal TransactionAmount { get; set; }
        [DataMember]
        public int TxnTypeId { get; set; }
        [DataMember]
        public bool IsRefunded { get; set; }
        [DataMember]
        public long? BankId { get; set; }
        /// <summary>
        /// Amount is a long while TransactionAmount and TotalAmountRefunded are decimals, so a
        /// value such as 12.50 fits only the decimal members.
        /// </summary>
        [DataMember]
        public long Amount { get; set; }
        [DataMember]
        public CUBELang Lang { get; set; }
        [DataMember]
        public decimal TotalAmountRefunded { get; set; }
        [DataMember]
        public int? HostRefId { get; set; }
        [DataMember]
        public Common.DbPropertyLayer.Merchant Merchant { get; set; }
        [DataMember]
        public DateTime? TxnDate { get; set; }
    }
}
