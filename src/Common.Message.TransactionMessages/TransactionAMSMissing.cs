/*
 * A plain row of transaction fields with amount, fee and tip. Unlike the other types here, it has
 * no DataContract or DataMember attributes.
 */
using System;
using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    public class TransactionAMSMissing
    {

        public int TransactionTypeId { get; set; }

        public long TransactionID { get; set; }
        public int MerchantRefID { get; set; }

        public int AggregatorId { get; set; }
        public Int64 BankId { get; set; }
        public decimal AmountTrxn { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal TipAmount { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
