/*
 * Has the same fields as PushPaymentOrder but without the creation and update times. It carries
 * the original transaction as a string reference in place of a nullable long ID.
 */
using Common.Constants;
using System;

namespace Common.DbPropertyLayer
{
    public class PushPaymentRes
    {

        public long Id { get; set; }

        public long Amount { get; set; }

        public int Currency { get; set; }

        public DateTime ExpiryDateTime { get; set; }

        public string MerchantReference { get; set; }

        public PushPaymentOrderEnums.PushOrderTxnType TxnType { get; set; }

        public PushPaymentOrderEnums.PushOrderStatus Status { get; set; }

        public string OriginalTxnRef { get; set; }

        public string MobileNumber { get; set; }

        public string Email { get; set; }

        public int? TerminalNodeId { get; set; }

        public int? MerchantRefId { get; set; }

        public long? TxnId { get; set; }
    }
}
